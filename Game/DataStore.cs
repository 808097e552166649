/*
 * Saves and loads the whole game state as versioned JSON snapshots, with one root entry per data
 * client listed in Nodes. Load parses a snapshot, feeds each client its entry or its defaults, and
 * can then start every client. Save collects every client's data, falls back to the last loaded
 * entry for a client that fails, and writes a new timestamped snapshot. mLastLoadedData links
 * them: ValidateData and Save's fallback read whatever the last Load, TestSnapShot or Save left
 * there. PopulateSnapshots scans the save folder and releases callbacks waiting on
 * OnSnapshotsPopulated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class DataStore : MonoBehaviour {
    const string VERSION = "Version";
    const string ROOT = "Root";
    /// <summary>
    /// PopulateSnapshots deletes files whose version is below this.
    /// </summary>
    const string PURGE_VERSION = "1.0.0"; //Purge all data created before this version

    public DataClientInfo[] Nodes;

    private bool mSnapshotsPopulated;

    private List<DataSnapshot> mSnapshots = new List<DataSnapshot>();
    /// <summary>
    /// Filled by ValidateData and never cleared in this class, so failures from earlier calls
    /// remain.
    /// </summary>
    private List<IDataClient> mFailedValidators = new List<IDataClient>();

    private Dictionary<string, object> mLastLoadedData;
    private bool mShutDown;


    public IDataClient[] Clients {
        get {
            return Nodes.Select(node => node.Client).ToArray();
        }
    }

    public bool SnapshotsPopulated {
        get {
            return mSnapshotsPopulated;
        }
    }

    /// <summary>
    /// Newest first when sorted: the comparer returns 1 when x is older, which places it later.
    /// </summary>
    public DataSnapshot[] GetSnapshots(bool sortOnDate) {
        var result = mSnapshots.ToArray();
        if (sortOnDate)
            Array.Sort(result, (x, y) => (x.TimeStamp < y.TimeStamp) ? 1 : ((x.TimeStamp > y.TimeStamp) ? -1 : 0));

        return result;
    }

    /// <summary>
    /// Clears the flag first so that, during a rescan, new subscribers are queued until the scan
    /// completes.
    /// </summary>
    public void PopulateSnapshots() {
        mSnapshotsPopulated = false;
        if (!Directory.Exists(SavePath))
            Directory.CreateDirectory(SavePath);

        var purgeVersion = new Version(PURGE_VERSION);

        mSnapshots.Clear();
        foreach (var address in Directory.GetFiles(SavePath, "*.data")) {
            // Expects the name that SnapshotName builds; a file that does not split into a version
            // and a 14-digit timestamp throws here, leaving the scan unfinished and the flag
            // false.
            var fragments = Path.GetFileNameWithoutExtension(address).Split(',');
            var version = new Version(fragments[0]);
            var year = int.Parse(fragments[1].Substring(0, 4));
            var month = int.Parse(fragments[1].Substring(4, 2));
            var day = int.Parse(fragments[1].Substring(6, 2));
            var hour = int.Parse(fragments[1].Substring(8, 2));
            var minute = int.Parse(fragments[1].Substring(10, 2));
            var second = int.Parse(fragments[1].Substring(12, 2));
            var timestamp = new DateTime(year, month, day, hour, minute, second);

            var toAdd = new DataSnapshot(version, timestamp);
            // Deletes files older than PURGE_VERSION or stamped in the future instead of listing
            // them.
            if (version < purgeVersion || timestamp > DateTime.Now) {
                File.Delete(toAdd.LocalAddress);
                continue;
            }

            mSnapshots.Add(toAdd);
        }

        mSnapshotsPopulated = true;
        // Queued callbacks run once and are then cleared, because later subscribers are called at
        // once by the event's add accessor.
        var handle = mOnSnapshotsPopulated;
        if (handle != null)
            handle();
        mOnSnapshotsPopulated = null;
    }

    /// <summary>
    /// Moves snapshots once from the old persistentDataPath folder into SavePath on an Android
    /// device. Completion is recorded with a .mc marker file in the parent of the path formed by
    /// replacing Pictures with Download.
    /// </summary>
    public void MigrateSnapshots() {
        if (Application.platform != RuntimePlatform.Android || Application.isEditor) return;

        var marker = AndroidHelpers.GlobalPicturesPath.Replace("Pictures", "Download");
        marker = Path.Combine(Path.GetDirectoryName(marker), ".mc");

        // A failed check is only logged, and migration goes ahead.
        try {
            if (File.Exists(marker))
                return;
        } catch (Exception exc) {
            Log.e("[DataStore] Exception while checking migrate: " + exc);
        }

        try {
            if (!Directory.Exists(SavePath))
                Directory.CreateDirectory(SavePath);

            foreach (var old in Directory.GetFiles(Path.Combine(Application.persistentDataPath, "DataStore"), "*.data")) {
                var newPath = Path.Combine(SavePath, Path.GetFileName(old));
                // The old file replaces any same-named file already in SavePath.
                if (File.Exists(newPath))
                    File.Delete(newPath);
                File.Move(old, newPath);
            }

            // Written only after every move succeeds, so any exception, including a missing old
            // folder, leaves no marker and the migration is retried next time.
            File.Create(marker).Close();
        } catch (Exception exc) {
            Log.e("[DataStore] Exception while migrating: " + exc);
        }
    }


    public IDataClient[] FailedValidators {
        get {
            return mFailedValidators.ToArray();
        }
    }

    /// <summary>
    /// Reads mLastLoadedData, so Load or TestSnapShot must run first. Only nodes marked
    /// IsValidatorToo are checked, and a missing entry counts as a failure.
    /// </summary>
    public bool ValidateData() {
        var version = new Version((string)mLastLoadedData[VERSION]);
        var root = mLastLoadedData[ROOT] as Dictionary<string, object>;

        foreach (var node in Nodes) {
            if (!node.IsValidatorToo) continue;

            if (!root.ContainsKey(node.Name)) {
                mFailedValidators.Add(node.Client);
                continue;
            }
            if (!node.Validator.Validate(version, root[node.Name] as Dictionary<string, object>))
                mFailedValidators.Add(node.Client);
        }

        return mFailedValidators.Count == 0;
    }

    /// <summary>
    /// Parses the snapshot into mLastLoadedData, replacing the data that ValidateData and Save fall
    /// back on; returns false when parsing a given snapshot fails.
    /// </summary>
    public bool TestSnapShot(DataSnapshot snapshot) {
        try {
            mLastLoadedData = JSONConvert.ToDictionary(snapshot.Contents);
        } catch (Exception exc) {
            if (snapshot != null) {
                Debug.LogError(string.Format("[DataStore] Load failed from {0} with exception {1}",
                                             snapshot.LocalAddress, exc));
                Analytics.SetErrorEvent(string.Format("[DataStore] Load failed from {0} with exception {1}",
                                                      snapshot.LocalAddress, exc),
                                        GameAnalyticsSDK.GAErrorSeverity.Critical);
                return false;
            }
        }
        return true;
    }

    public void Load(DataSnapshot snapshot, bool startupAfterLoad) {
        try {
            mLastLoadedData = JSONConvert.ToDictionary(snapshot.Contents);
        } catch (Exception exc) {
            if (snapshot != null) {
                Debug.LogError(string.Format("[DataStore] Load failed from {0} with exception {1}",
                                             snapshot.LocalAddress, exc));
                Analytics.SetErrorEvent(string.Format("[DataStore] Load failed from {0} with exception {1}",
                                                      snapshot.LocalAddress, exc),
                                        GameAnalyticsSDK.GAErrorSeverity.Critical);
            }
            // An unreadable snapshot becomes an empty version 0.0 node, so every client falls
            // through to LoadDefaults below.
            mLastLoadedData = InitializeDataNode(new Version(0, 0));
        }

        var version = new Version((string)mLastLoadedData[VERSION]);
        var root = mLastLoadedData[ROOT] as Dictionary<string, object>;

        var loadedNodes = new HashSet<string>();
        foreach (var entry in root) {
            try {
                var data = entry.Value as Dictionary<string, object>;
                // Caught just below, so a bad entry only skips that client, which then gets its
                // defaults.
                if (data == null)
                    throw new Exception("Empty data for key " + entry.Key);

                var node = Nodes.FirstOrDefault(i => i.Name == entry.Key);
                if (node == null) {
                    Log.ef("[DataStore] A data client with name {0} does not exist in cache", entry.Key);
                    continue;
                }

                node.Client.LoadData(version, data);
                loadedNodes.Add(entry.Key);
            } catch (Exception exc) {
                Log.ef("[DataStore] Exception while loading data client {0}\n{1}", entry.Key, exc);
            }
        }

        // Every client gets either its saved data or its defaults before any Startup runs, so
        // Startup can rely on other clients' state.
        foreach (var node in Nodes) {
            if (!loadedNodes.Contains(node.Name)) {
                // An empty root means a fresh start, so the missing-data message is skipped.
                if (root.Count > 0)
                    Log.df("[DataStore] No data for client {0}. Loading its default values instead", node.Name);
                node.Client.LoadDefaults();
            }
        }

        if (startupAfterLoad) {
            // Each Startup is wrapped on its own, so one failing client does not stop the rest.
            foreach (var client in Clients) {
                try {
                    client.Startup();
                } catch (Exception exc) {
                    Log.ef("[DataStore] Client {0} had exception while startin up: {1}", client, exc);
                }
            }
        }
    }

    public static string SavePath {
        get {
            return Application.platform == RuntimePlatform.Android && !Application.isEditor
                ? Path.Combine(AndroidHelpers.InternalStoragePath, "DataStore")
                : Path.Combine(Application.persistentDataPath, "DataStore");
        }
    }
    public delegate void SaveCallback(DataSnapshot snapshot);
    /// <summary>
    /// Does nothing after ShutDown.
    /// </summary>
    public void Save() {
        if (mShutDown) return;

        var DataNode = InitializeDataNode(new Version(Application.version));
        var root = DataNode[ROOT] as Dictionary<string, object>;

        //***********Update DataNode's contents here by copying Clients' data to it*************
        foreach (var node in Nodes) {
            try {
                var data = new Dictionary<string, object>();

                node.Client.SaveData(ref data);
                root[node.Name] = data;
            } catch (Exception exc) {
                // Needs mLastLoadedData from an earlier Load or Save; a client that fails with no
                // earlier entry is left out of this save.
                var oldRoot = mLastLoadedData[ROOT] as Dictionary<string, object>;

                if (oldRoot.ContainsKey(node.Name)) {
                    root[node.Name] = oldRoot[node.Name];
                    Log.ef("[DataStore] Exception while saving data for client {0}. Reverting to last loaded data.\n{1}",
                           node.Name, exc);
                } else {
                    Log.ef(
                        "[DataStore] Exception while saving data for client {0}. There is no previous data to revert to.\n{1}",
                        node.Name, exc);
                }
            }
        }

        // Becomes the fallback for the next Save even if writing the file below fails.
        mLastLoadedData = DataNode;
        //Write to file
        DataSnapshot result;
        try {
            var timeStamp = DateTime.Now;
            // The new snapshot is not added to the snapshot list, so PopulateSnapshots must rescan
            // to see it.
            result = new DataSnapshot(new Version(Application.version), timeStamp, JSONConvert.ToJson(mLastLoadedData, true));
            result.SaveLocal();
        } catch (Exception exc) {
            Log.e("[DataStore] Exception while writing contents to file: " + exc);
            // OnSaved is raised only after a successful write.
            return;
        }
        var handle = OnSaved;
        if (handle != null) handle(result);
    }

    Dictionary<string, object> InitializeDataNode(Version version) {
        return new Dictionary<string, object> { { VERSION, version.ToString() }, { ROOT, new Dictionary<string, object>() } };
    }

    /// <summary>
    /// Sets the flag before purging so that no later Save writes files again.
    /// </summary>
    public void ShutDown() {
        mShutDown = true;
        Purge(true);
    }

    public static void Purge(bool log = true) {
        // Deletes every snapshot in the folder; Directory.Delete throws if the folder does not
        // exist.
        Directory.Delete(SavePath, true);
        Directory.CreateDirectory(SavePath);
        if (log) Log.d("[DataStore] offline player data purged");
    }

    private event SnapshotPopulatedCallback mOnSnapshotsPopulated;

    public delegate void SnapshotPopulatedCallback();
    public event SnapshotPopulatedCallback OnSnapshotsPopulated {
        add {
            // A late subscriber runs at once, so nothing waits on a scan that has already
            // finished.
            if (mSnapshotsPopulated) value();
            else mOnSnapshotsPopulated += value;
        }
        remove {
            mOnSnapshotsPopulated -= value;
        }
    }
    public event SaveCallback OnSaved;
}
