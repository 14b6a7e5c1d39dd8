/*
 * Holds the inspector references for a level button: its label, unlock value, lock and unlock
 * objects, and three stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public Text levelText;
    public int unLock;
    public GameObject levelUnLock;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject levelLock;
    public GameObject levelUnlocked;

}
