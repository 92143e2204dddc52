/*
 * Adds the current level index and a language string, which defaults to null, on top of
 * PlayerData0.
 */
using System;

[Serializable]
public class PlayerData1 : PlayerData0
{
    public int currentLevel;
    public string currentLanguage;
}
