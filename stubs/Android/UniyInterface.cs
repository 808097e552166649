// Stand-in for the Java class ir.brisato.Unity.UniyInterface (the brisato ad library's entry
// point), reached through the engine stand-in's AndroidJavaClass from adsdk. It only records
// each init call in UniyInterface.InitCalls for tests.
using System.Collections.Generic;
using UnityEngine;

namespace ir.brisato.Unity
{
    public class UniyInterface
    {
        /// <summary>Test hook: every init call in order.</summary>
        public static readonly List<(object Activity, string DeveloperId, bool IsTestMode, bool IsEnable)> InitCalls =
            new List<(object Activity, string DeveloperId, bool IsTestMode, bool IsEnable)>();

        public static void init(object activity, string developerId, bool isTestMode, bool isEnable)
        {
            InitCalls.Add((activity, developerId, isTestMode, isEnable));
            Debug.Log("[brisato] init " + developerId + " test=" + isTestMode + " enable=" + isEnable);
        }
    }
}
