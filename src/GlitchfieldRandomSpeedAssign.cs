/*
 * Gives the sibling WaveMovement an overridden x speed, computed by GRND.NSR from
 * Control.baseSpeed.x and the current wave speed.
 */
using UnityEngine;

public class GlitchfieldRandomSpeedAssign : MonoBehaviour {
    private WaveMovement waveRoot;

    public void DoManualWavePooling()
    {
        if (waveRoot == null)
        {
            waveRoot = GetComponent<WaveMovement>();
        }
             
        waveRoot.overrideMovement = true;
        // Below 150 the second argument is raised by half, so a wave speed of 100 passes 150.
        if(Control.WAVESPEED.x<150)
        {
            waveRoot.overrideSpeed.x = GRND.NSR(Control.baseSpeed.x, Control.WAVESPEED.x * 1.5f);
        }
        else
        {
            waveRoot.overrideSpeed.x = GRND.NSR(Control.baseSpeed.x, Control.WAVESPEED.x);
        }
    }
}
