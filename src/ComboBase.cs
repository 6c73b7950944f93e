/*
 * Empty MonoBehaviour base shared by ComboHitCount, ComboLongshot, ComboSideBucket and
 * ComboSwoosh.
 */
using UnityEngine;

public class ComboBase : MonoBehaviour
{
    
}
