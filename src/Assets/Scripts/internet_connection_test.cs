using System.Collections;
using UnityEngine;

//COMMUNICATE WITH: something that needs internet connection
//Script check, if user is connected with intenet connection
[System.Serializable]
public class internet_connection_test : MonoBehaviour
{
    /// <summary>
    /// Runs as a coroutine. The blocking request is on a worker task, and completion is polled once
    /// per frame.
    /// </summary>
    public virtual IEnumerator Start()
    {
        //check if there is an internet connection, away from the main thread so that the game goes on
        System.Threading.Tasks.Task<bool> check = System.Threading.Tasks.Task.Run(() => CheckForInternetConnection());
        while (!check.IsCompleted) yield return null;
        // This object is the alert itself: it stays active only when the check fails.
        if (!check.Result) gameObject.SetActive(true); //turn on internet alert ( asking for internet connectio)
        else gameObject.SetActive(false);
    }
    public virtual void Update()
    {
    }
    //EXECUTE - Method check connection to google.com
    /// <summary>
    /// Check to: www.google.com
    /// </summary>
    public virtual bool CheckForInternetConnection()
    {
        System.Net.WebClient client = null;
        System.IO.Stream stream = null;
        try
        {
            client = new System.Net.WebClient();
            // Success only means the stream opened; nothing is read. Any exception, such as no
            // network or a failed lookup, counts as offline.
            stream = client.OpenRead("http://www.google.com");
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
        finally
        {
            // Both objects are disposed in finally, on success and on failure.
            if (client != null) client.Dispose();
            if (stream != null) stream.Dispose();
        }
    }
}
