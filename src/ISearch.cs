/*
 * Declares a parameterless search callback and an enablable search contract that raises it on
 * completion.
 */
using UnityEngine;

public delegate void SearchAction();
internal interface ISearch : IEnablable
{
    event SearchAction OnSearchComplete;
}
