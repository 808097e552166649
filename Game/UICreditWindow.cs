/*
 * A window type that adds nothing to the UIWindow base it extends.
 */
using UnityEngine;

public class UICreditWindow : UIWindow {


}
