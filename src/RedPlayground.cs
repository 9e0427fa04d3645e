/*
 * Scratch behaviour that writes one message at each of three log levels on Start, then builds a
 * board model and prints it for debugging.
 */
using UnityEngine;
using System.Reflection;


public class RedPlayground : MonoBehaviour
{
    private static readonly Logger log = new Logger(MethodBase.GetCurrentMethod().DeclaringType);

    void Start()
    {
        log.Debug("debug level");
        log.Info("info level");
        log.Warn("warn level");

        BoardModel bm = new BoardModel();

        bm.DebugPrint();


    }

    void Update()
    {

    }
}
