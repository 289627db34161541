/*
 * Effect with only the base behaviour: playing it sets the animator's "explosion" bool.
 */
using UnityEngine;

public class WoodParticleEffect : EffectBase
{}
