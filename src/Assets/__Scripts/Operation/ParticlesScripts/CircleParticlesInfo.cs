/*
 * Serializable ring-particle settings matching CircleParticles.Emit arguments; ParticlesSize
 * defaults to zero, unlike Emit's 5.
 */
using UnityEngine;


[System.Serializable]
public class CircleParticlesInfo {
  public float   ParticlesSize;
  public float   StartRadius     = 10.0f;
  public int     Count           = 100;
  public float   MaxSpeed        = 20.0f;
  public float   MaxLifeTime     = 3.0f;
  public Color   ParticlesColor  = Color.blue;
}
