/*
 * In the Select or Collection scene, shrinks each listed particle effect to 30% of its particle
 * scale. The exceptions are the effects named Fire Mist and CrystalEffect, which are hidden and
 * replaced by the collection particle set. Collection also moves the effects to layer 10, and
 * Select repositions one fire effect. In any other scene, nothing changes.
 */
using UnityEngine;

public class SausageEffectController : MonoBehaviour
{

  public GameObject[] particleList;
  public GameObject[] collectionParticleList;

  void Awake()
  {
    if (Application.loadedLevelName == "Select" || Application.loadedLevelName == "Collection")
    {
      for (int i = 0; i < particleList.Length; i++)
      {
        ParticleScaler scaler = particleList[i].GetComponent<ParticleScaler>();

        if (particleList[i].name != "Fire Mist" && particleList[i].name != "CrystalEffect")
        {
          if (scaler != null)
          {
            scaler.ScaleLegacySystems(scaler.particleScale * 0.3f);
            scaler.ScaleShurikenSystems(scaler.particleScale * 0.3f);
          }
        }
        else
        {
          particleList[i].SetActive(false);
          // The collection set is switched on once for each hidden effect it replaces.
          for (int j = 0; j < collectionParticleList.Length; j++)
          {
            collectionParticleList[j].SetActive(true);
            if (Application.loadedLevelName == "Collection")
            {
              collectionParticleList[j].layer = 10;
            }
          }
        }
        if (Application.loadedLevelName == "Collection")
        {
          particleList[i].layer = 10;
        }

        if (Application.loadedLevelName == "Select" && particleList[i].name == "WFXMR_Fire Natural Circle (No Smoke)")
        {
          particleList[i].transform.localPosition = new Vector3(-0.33f, -2.14f, 1f);
        }
      }
    }
  }
}
