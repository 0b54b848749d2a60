/*
 * Looks up the scene's AchievementManager on Awake and keeps it in AM.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementHolder : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Awake by a scene search, so any value assigned in the Inspector is replaced.
    /// </summary>
    public AchievementManager AM;

    private void Awake()
    {
        AM = FindObjectOfType<AchievementManager>();
    }
}
