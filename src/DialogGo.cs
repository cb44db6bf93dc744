/*
 * A dialog with no behaviour of its own beyond GUIDialog2.
 */
using UnityEngine;


public class DialogGo : GUIDialog2 {
}
