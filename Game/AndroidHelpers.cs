/*
 * Lazily creates and caches Java bridge objects on Android: the current Unity activity and a Java
 * file-service class. The storage-path properties call static methods on that class, passing the
 * activity, so they need both to resolve. Each cached field stays null until its first successful
 * read.
 */
using UnityEngine;

public static class AndroidHelpers
{
    /// <summary>
    /// REturns the Activity of Unity at a class level
    /// </summary>
    static AndroidJavaObject mUnityActivity;
    /// <summary>
    /// Gets the Unit activity.
    /// </summary>
    /// <value>The unity activity.</value>
    public static AndroidJavaObject UnityActivity
    {
        get
        {
            if (mUnityActivity == null)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // currentActivity is a static field of Unity's player class. The object is then
                // reused for every later read.
                mUnityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return mUnityActivity;
        }
    }

    static AndroidJavaClass mFileService;

    public static AndroidJavaClass FileService
    {
        get
        {
            if (mFileService == null)
            {
                mFileService = new AndroidJavaClass("com.brirevan.gameservices.FilesService");
            }
            return mFileService;
        }
    }

    static string mInternalStoragePath;
    public static string InternalStoragePath
    {
        get
        {
            if (mInternalStoragePath == null)
            {
                // Only a non-null Java result is kept, so a null return makes the call run again
                // on the next read.
                mInternalStoragePath = FileService.CallStatic<string>("getInternalStorageDirectory", UnityActivity);
            }
            return mInternalStoragePath;
        }
    }

    static string mGlobalPicturesPath;
    public static string GlobalPicturesPath
    {
        get
        {
            if(mGlobalPicturesPath == null)
            {
                // The product name goes to the Java side along with the activity.
                mGlobalPicturesPath = FileService.CallStatic<string>("getPicturesFolder", UnityActivity, Application.productName);
            }
            return mGlobalPicturesPath;
        }
    }

    public static bool MoveToExternalStorage(string inputFileName, string outputFileName)
    {
        // Not cached: each call crosses into Java and returns its boolean directly.
        return FileService.CallStatic<bool>("moveToExternalStorage", UnityActivity, inputFileName, outputFileName);
    }
}
