/*
 * Requires implementers to provide one parameterless ClearData method that returns nothing.
 */
using UnityEngine;

public interface IMData
{
    void ClearData();
}
