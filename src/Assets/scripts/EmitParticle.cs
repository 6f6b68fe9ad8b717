/*
 * Fires up to six optional particle systems in groups when other code calls its public methods.
 * Two methods burst fixed particle counts from a pair of systems each, and two start one system's
 * regular playback; any system left unassigned is skipped.
 */
using UnityEngine;

public class EmitParticle : MonoBehaviour
{

    public ParticleSystem sistem1;
    public ParticleSystem sistem2;
    public ParticleSystem sistem3;
    public ParticleSystem sistem4;

    public ParticleSystem sistem5;
    public ParticleSystem sistem6;

    /// <summary>
    /// emitNumber1 sets the burst size for sistem1 and sistem2, and emitNumber2 for sistem3 and
    /// sistem4.
    /// </summary>
    public int emitNumber1 = 3;
    public int emitNumber2 = 2;
    public void funkcija()
    {
        if (sistem1 != null)
        {
            // Emit spawns the particles at once, whether or not the system is playing.
            sistem1.Emit(emitNumber1);
        }
        if (sistem2 != null)
        {
            sistem2.Emit(emitNumber1);
        }
    }
    public void funkcija1()
    {
        if (sistem3 != null)
        {
            sistem3.Emit(emitNumber2);
        }
        if (sistem4 != null)
        {
            sistem4.Emit(emitNumber2);
        }
    }
    public void funkcija3()
    {
        if (sistem5 != null)
        {
            // Play starts the system's own emission settings instead of spawning a fixed count.
            sistem5.Play();
        }
    }
    public void funkcija4()
    {
        if (sistem6 != null)
        {
            sistem6.Play();
        }
    }
}
