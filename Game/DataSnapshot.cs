/*
 * Represents one save file, named by game version and save time, whose text is read from disk on
 * first access to Contents. Outside the editor the file is encrypted with a key derived from the
 * timestamp, so both the name and the key depend on it; in the editor it is plain text.
 */
using System;
using System.IO;
using UnityEngine;

public class DataSnapshot {
    private string mContents;

    private DateTime mTimeStamp;
    private Version mVersion;


    /// <summary>
    /// Version, a comma and a 14-digit timestamp. DataStore.PopulateSnapshots splits this back on
    /// the comma, and saves made in the same second with the same version share one file.
    /// </summary>
    public string SnapshotName {
        get {
            return mVersion + "," + mTimeStamp.ToString("yyyyMMddHHmmss");
        }
    }

    public string LocalAddress {
        get {
            return Path.Combine(DataStore.SavePath, SnapshotName) + ".data";
        }
    }

    public string Contents {
        get {
            if (mContents == null) LoadLocal();
            return mContents;
        }
    }

    public DateTime TimeStamp {
        get {
            return mTimeStamp;
        }
    }

    public Version Version {
        get {
            return mVersion;
        }
    }

    public DataSnapshot(Version version, DateTime timestamp, string contents = null) {
        mVersion = version;
        mTimeStamp = timestamp;

        mContents = contents;
    }

    /// <summary>
    /// Ignores any failure, including a missing file.
    /// </summary>
    public void Purge() {
        try {
            File.Delete(LocalAddress);
        } catch {
        }
    }

    /// <summary>
    /// Built from the same timestamp text as the file name, so a snapshot that PopulateSnapshots
    /// rebuilds from its name gets the key it was written with.
    /// </summary>
    private string SecretKey {
        get {
            return Crypt.GenerateKey(mTimeStamp.ToString("yyyyMMddHHmmss"), '0');
        }
    }

    private void LoadLocal() {
        if (Application.isEditor) { //don't encrypt on editor
            mContents = File.ReadAllText(LocalAddress);
            return;
        }
        mContents = Crypt.Decrypt(File.ReadAllBytes(LocalAddress), SecretKey);
    }

    public void SaveLocal() {
        if (Application.isEditor) { //don't encrypt on editor
            File.WriteAllText(LocalAddress, mContents);
            return;
        }
        File.WriteAllBytes(LocalAddress, Crypt.Encrypt(mContents, SecretKey));
    }

    public override string ToString() {
        return string.Format("Snapshot version {0} at {1} -> {2}", mVersion, mTimeStamp, SnapshotName);
    }
}
