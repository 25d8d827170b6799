/*
 * Holds only an inspector reference to a help UI root and has no behaviour of its own.
 */
using UnityEngine;

public class LocalLevelSelectController: MonoBehaviour
{
    public GameObject HelpRoot;
}
