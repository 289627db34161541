using UnityEngine;

public class SkillEnum : MonoBehaviour
{
}
