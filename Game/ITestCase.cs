/*
 * Test case contract: Start runs as an iterator and receives a callback to signal that the test
 * has finished.
 */
using System.Collections;

public delegate void TestFinishedCallback();
public interface ITestCase
{
    string GetFixture();

    IEnumerator Start(TestFinishedCallback TestFinished);

    void Stop();
}
