/*
 * Shows the latest log messages, each prefixed with Time.time, in a 140-pixel strip along the
 * bottom of the screen. HandleLog is registered as the log callback while the component is
 * enabled. OnGUI draws whatever the static queue holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Logger : MonoBehaviour {

    private static Queue<string> queue = new Queue<string>(6);

    void OnEnable ()
    {
        Application.RegisterLogCallback(HandleLog);
    }

    void OnDisable ()
    {
        Application.RegisterLogCallback(null);
    }

    void OnGUI ()
    {
        GUILayout.BeginArea(new Rect(0f, Screen.height - 140, Screen.width, 140f));
        foreach (string line in queue)
        {
            GUILayout.Label(line);
        }
        GUILayout.EndArea();
    }

    void HandleLog (string message, string stackTrace, LogType type)
    {
        queue.Enqueue(Time.time + " - " + message);
        // Trimmed after adding, so the queue holds at most 5 lines between calls.
        if (queue.Count > 5)
        {
            queue.Dequeue();
        }
    }
}
