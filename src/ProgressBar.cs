/*
 * Scales a foreground bar horizontally to show a value between a minimum and a maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class ProgressBar : MonoBehaviour
{
    /// the foreground bar (for bars that are split in two)
    public Transform ForegroundBar;
    /// the ID of the player (for bars that manage multiple player, useful for multiplayer games)
    public string PlayerID;

    protected Vector3 _newLocalScale = Vector3.one;
    protected float _newPercent;

    /// <summary>
    /// Updates the bar according to the specified value, and for the specified target bar.
    /// </summary>
    /// <param name="currentValue">The value to display.</param>
    /// <param name="minValue">The min value when the bar is empty.</param>
    /// <param name="maxValue">The max value when the bar is full.</param>
    public virtual void UpdateBar(float currentValue, float minValue, float maxValue)
    {
        // Maps the value into 0..1, so 30 between 0 and 60 gives 0.5 and a half-width bar. The
        // reused scale vector keeps y and z at 1. Without a ForegroundBar the percent is still
        // computed, but nothing moves.
        _newPercent = MMMaths.Remap(currentValue, minValue, maxValue, 0f, 1f);
        _newLocalScale.x = _newPercent;
        if (ForegroundBar != null)
        {
            ForegroundBar.localScale = _newLocalScale;
        }
    }
}
