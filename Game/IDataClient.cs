/*
 * Contract for objects that are saved to and loaded from a dictionary tagged with a version.
 */
using System;
using System.Collections.Generic;

public interface IDataClient
{
    void Startup();

    void LoadDefaults();

    void LoadData(Version serializationVersion, Dictionary<string, object> data);

    /// <summary>
    /// The dictionary is passed by ref, so an implementation can replace the caller's dictionary as
    /// well as add entries to it.
    /// </summary>
    void SaveData(ref Dictionary<string, object> data);
}
