/*
 * A bare component holding a tk2dFont reference, with no behaviour of its own.
 */
using UnityEngine;

public class CanvasFontChanger : MonoBehaviour
{
    public tk2dFont ChangeToFont;
}
