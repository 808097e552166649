/*
 * Runs one test case at a time as a coroutine. Starting a test stops the active one first. The
 * finish callback captures its own test, so it clears the active slot only if that test is still
 * active.
 */
using UnityEngine;

public class TestManager : MonoBehaviour
{
    ITestCase mActiveTestCase;

    public ITestCase ActiveTestCase { get { return mActiveTestCase; } }

    public void StartTest(ITestCase testCase)
    {
        StopActiveTest();
        mActiveTestCase = testCase;

        StartCoroutine(mActiveTestCase.Start(() => ActiveTestFinished(testCase)));
    }

    void ActiveTestFinished(ITestCase testCase)
    {
        // A test stopped for a newer one leaves the newer one active.
        if (mActiveTestCase == testCase)
            mActiveTestCase = null;
    }

    public void StopActiveTest()
    {
        if(mActiveTestCase != null)
        {
            mActiveTestCase.Stop();
            mActiveTestCase = null;
        }
    }
}
