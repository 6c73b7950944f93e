/*
 * Shows the wheel that reveals a chosen power-up. The chosen and other types must be set before
 * Start, which reads them: it turns the wheel and icon container to a random quarter turn and puts
 * the chosen sprite on a random slot, filling the others in order. RotateToChosen turns both to
 * that slot's angle, and Blink flashes its icon without end.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class WheelRandomizer : MonoBehaviour
{
    [Serializable]
    public struct SpriteIconPowerup
    {
        public PowerUpType PowerUp;
        public Sprite Sprite;
    }

    public Transform BackWheel;
    public SpriteRenderer[] Icons;
    public SpriteIconPowerup[] PowerupsIcons;
    public Transform IconsContainer;

    int chosenIcon;
    PowerUpType chosenPowerupType;
    PowerUpType[] otherPowerupTypes;

    public void SetChosenPowerUp(PowerUpType chosenPowerupType)
    {
        this.chosenPowerupType = chosenPowerupType;
    }

    public void SetOtherPowerUps(PowerUpType[] otherPowerupTypes)
    {
        this.otherPowerupTypes = otherPowerupTypes;
    }

    void Start()
    {
        // Integer Range excludes 3, so the start angle is 0, 90 or 180 degrees.
        int random = UnityEngine.Random.Range(0, 3);

        BackWheel.localEulerAngles = new Vector3(0, 0, random * 90);
        IconsContainer.localEulerAngles = new Vector3(0, 0, random * 90);

        RandomizeIcons(chosenPowerupType);
    }

    void RandomizeIcons(PowerUpType chosenPowerUp)
    {
        // With three slots and chosenIcon 1, slot 0 gets otherPowerupTypes[0] and slot 2 gets
        // otherPowerupTypes[1], so Icons.Length - 1 other types are needed.
        chosenIcon = UnityEngine.Random.Range(0, 3);

        int tempPowerUpCounter = 0;

        for (int i = 0; i < Icons.Length; ++i)
        {
            if (i == chosenIcon)
            {
                Icons[i].sprite = GetIconSpriteForPowerup(chosenPowerUp);
            }
            else
            {
                Icons[i].sprite = GetIconSpriteForPowerup(otherPowerupTypes[tempPowerUpCounter++]);
            }
        }
    }

    Sprite GetIconSpriteForPowerup(PowerUpType powerUp)
    {
        // Returns the first matching entry; if none matches it logs an error and the icon gets a
        // null sprite.
        for(int i=0; i<PowerupsIcons.Length; ++i)
        {
            if(PowerupsIcons[i].PowerUp == powerUp)
            {
                return PowerupsIcons[i].Sprite;
            }
        }

        Debug.LogError("Icon sprite not found!");
        return null;
    }

    public void RotateToChosen()
    {
        // Both transforms get the same angle, e.g. slot 2 turns them to 180 degrees.
        BackWheel.localEulerAngles = new Vector3(0, 0, chosenIcon * 90);
        IconsContainer.localEulerAngles = new Vector3(0, 0, chosenIcon * 90);
    }

    public void Blink()
    {
        StartCoroutine(BlinkInternal());
    }

    IEnumerator BlinkInternal()
    {
        Color highlight = Color.white;
        Color dark = new Color(0, 0, 0, 0.5f);
        float blinkPerSecond = 12;

        while (true)
        {
            // Time.time * 12 floored and taken mod 2 switches the color every 1/12 second; at 0.1
            // s it is 1, giving the highlight.
            if (Mathf.FloorToInt((Time.time * blinkPerSecond) % 2) == 0)
            {
                Icons[chosenIcon].color = dark;
            }
            else
            {
                Icons[chosenIcon].color = highlight;
            }

            yield return null;
        }
    }

    void Update()
    {

    }
}
