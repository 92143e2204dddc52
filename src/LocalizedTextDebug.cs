using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug aid on a localized text: while enabled the text field shows the localization key instead
/// of its text, so a wrong or missing key can be seen on screen; disabling puts the text back.
/// </summary>
public class LocalizedTextDebug : MonoBehaviour
{
	public string key;

	private Text textField;
	private string text;

	private void Awake()
	{
		textField = GetComponent<Text>();
	}

	private void OnEnable()
	{
		text = textField.text;
		textField.text = key;
	}

	private void OnDisable()
	{
		textField.text = text;
	}
}
