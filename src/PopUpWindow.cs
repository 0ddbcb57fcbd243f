/*
 * An empty window type that adds nothing to UIWindowBase.
 */
using UnityEngine;

public class PopUpWindow : UIWindowBase
{

}
