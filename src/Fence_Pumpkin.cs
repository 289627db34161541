/*
 * A fence that keeps the base fence behavior and has no skill of its own.
 */
using UnityEngine;

public class Fence_Pumpkin : FenceBase {


}
