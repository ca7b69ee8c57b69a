/*
 * Turns both trail emitters on and turns them off again 0.3 seconds later through a named Invoke.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TrailManager : MonoBehaviour
{
  public SmokeTrail smokeTrail;
  public Trail trail;

  public void ShowTrail()
  {
    smokeTrail.Emit = true;
    trail.Emit = true;

    Invoke("TrailEnd", 0.3f);

  }

  void TrailEnd()
  {
    smokeTrail.Emit = false;
    trail.Emit = false;
  }

}
