/*
 * Adds nothing to TapsellPlusPlugin; its behavior is all inherited.
 */
using UnityEngine;

namespace TapsellPlusSDK
{
    public class TapsellPlusIOSPlugin : TapsellPlusPlugin
    {
    }
}
