// Stand-in for the Unity engine: the script attributes the game's files carry (serialization and inspector hints).
using System;

namespace UnityEngine
{
    /// <summary>Serializes a private field (the engine stand-in copies it on Instantiate and fills placeholders for it).</summary>
    public sealed class SerializeField : Attribute { }

    /// <summary>Inspector heading above a field; no effect at run time.</summary>
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>Inspector multi-line text box for a string; no effect at run time.</summary>
    public sealed class MultilineAttribute : Attribute { }
}
