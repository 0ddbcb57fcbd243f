/*
 * Empty PropertyAttribute subclass that can be placed on fields as [ReadOnly]; it holds no data.
 */
using UnityEngine;

public class ReadOnly : PropertyAttribute {
}
