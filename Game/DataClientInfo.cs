/*
 * Wraps a scene GameObject holding a data client, fetching its IDataClient component on first use
 * and exposing it as a validator when it also implements IDataValidator.
 */
using System;
using UnityEngine;
[Serializable]
public class DataClientInfo {
    public GameObject GameObject;

    private IDataClient mClient;
    private IDataValidator mValidator;

    /// <summary>
    /// Looks up the component once and caches whether it also validates.
    /// </summary>
    public IDataClient Client {
        get {
            if (mClient == null) {
                // If the object has no IDataClient, mClient stays null and this lookup runs again
                // on every access.
                mClient = GameObject.GetComponent<IDataClient>();
                mValidator = mClient as IDataValidator;
            }
            return mClient;
        }
    }

    public IDataValidator Validator {
        get {
            return Client == null ? null : mValidator;
        }
    }

    public bool IsValidatorToo {
        get {
            return Validator != null;
        }
    }

    public string Name {
        get {
            return GameObject.name;
        }
    }
}
