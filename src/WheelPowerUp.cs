using System.Collections.Generic;
using UnityEngine;
using System;

public class WheelPowerUp : PowerUpBase
{
    /// <summary>
    /// This holds up to three alternatives. Slots not filled keep the enum's default value.
    /// </summary>
    PowerUpType[] otherPowerupTypes = new PowerUpType[3];

    /// <summary>
    /// The choice is static and shared by all instances, so creating a new wheel is what allows a
    /// fresh pick.
    /// </summary>
    public WheelPowerUp()
    {
        chosenPowerupType = PowerUpType.None;
    }

    static PowerUpType chosenPowerupType = PowerUpType.None;

    void ChoosePowerup()
    {
        //First, read the params of the current level and make a dictionary of PowerUpType->chance
        Dictionary<string, object>[] paramsArr = LevelOperator.GetLevelParams(GameManager.Instance.CurrentLevel).parameters;
        Dictionary<string, double> powerUpChances = new Dictionary<string, double>();

        foreach (Dictionary<string, object> param in paramsArr)
        {
            // Only "puw_" keys count, and the rest of each key must name a PowerUpType or
            // Enum.Parse throws. A repeated key makes Add throw.
            if (param["key"].ToString().StartsWith("puw_"))
            {
                powerUpChances.Add(  param["key"].ToString().Remove(0, "puw_".Length),   //Make sure that we take the key to be without the prefix
                                     double.Parse(param["value"].ToString()));
            }
        }

        // With no weights configured, the result is always Grenade.
        if (powerUpChances.Count == 0)
        {
            chosenPowerupType = PowerUpType.Grenade;
            return;
        }

        //Sum the chances to get the cumulated probability
        double sumProb = 0;
        foreach (double prob in powerUpChances.Values)
        {
            sumProb += prob;
        }

        //Then, generate a value between 0 and the cumulated probability
        double prand = UnityEngine.Random.value * sumProb;

        //Finally, iterate through the powerups and pick the first one whose probability is higher than the generated value
        string chosenPowerUpName = string.Empty;
        // This is a weighted pick. With A=1, B=3 and prand 2.5, A leaves 1.5 and B leaves -1.5, so
        // B is chosen. If every weight is zero, the first key wins.
        foreach (string powerUpStr in powerUpChances.Keys)
        {
            prand -= powerUpChances[powerUpStr];
            chosenPowerUpName = powerUpStr;
            if(prand <= 0)
            {
                break;
            }
        }

        chosenPowerupType = (PowerUpType)Enum.Parse(typeof(PowerUpType), chosenPowerUpName);
		int powerupnum=0;
        // Alternatives come in dictionary order, skip the chosen type and stop at three.
        foreach (string  powerUpStr in powerUpChances.Keys)
        {
            if (powerUpStr != chosenPowerUpName)
            {
                otherPowerupTypes[powerupnum++] = (PowerUpType)Enum.Parse(typeof(PowerUpType), powerUpStr);
                if (powerupnum >= 3) break;
            }
        }
    }

    void SetUpPowerup()
    {
        PowerUpDescriptor desc = PowerUpFactory.GetDescriptor(chosenPowerupType);
        // The animation object starts inactive. The configuration object is replaced only when the
        // descriptor provides one, otherwise the previous one stays.
        PowerUp.AnimationGameObject = GameObject.Instantiate(desc.AnimationPrefab);
        PowerUp.AnimationGameObject.SetActive(false);
        if (desc.ConfigurationPrefab != null)
        {
            PowerUp.ConfigurationGameObject = GameObject.Instantiate(desc.ConfigurationPrefab);
        }
    }

    public override void ApplyPowerUpImmediate()
    {
        base.ApplyPowerUpImmediate();

        // The choice happens once, and later calls keep the stored type.
        if (chosenPowerupType == PowerUpType.None)
        {
            ChoosePowerup();

            GameManager.Instance.WheelPowerupChosen(chosenPowerupType);

            // This uses the current AnimationGameObject. SetUpPowerup replaces it only later, in
            // ApplyPowerUp.
            WheelRandomizer randomizer = PowerUp.AnimationGameObject.GetComponent<WheelRandomizer>();
            if (randomizer != null)
            {
                randomizer.SetChosenPowerUp(chosenPowerupType);
                randomizer.SetOtherPowerUps(otherPowerupTypes);
            }
            else
            {
                Debug.LogError("WheelPowerUp not found in scene");
            }
        }
    }

    public override void ApplyPowerUp()
    {
        // Setup has to run before the power-ups switch, because it sets the shared animation and
        // configuration objects.
        SetUpPowerup();
        PowerUpBase realPowerup = null;

        if (GetTransform != null)
        {
            //Get current power-up's object, which holds the current powerup base
            PowerUp wheelPowerup = GetTransform.GetComponent<PowerUp>();

            //Get all power-ups available in the scene and switch their power ups
            foreach (var pu in GameObject.Find("LevelContainer").GetComponentsInChildren<PowerUp>(true))
            {
                // Every special power-up under LevelContainer is converted, including inactive
                // ones. If the wheel's own PowerUp is not among them, realPowerup stays null.
                if (pu.SpecialPower != PowerUpType.None)
                {
                    pu.SpecialPower = chosenPowerupType;
                    PowerUpBase newPowerupBase = PowerUpFactory.CreatePowerUpObject(pu);
                    pu.ChangePowerup(newPowerupBase);

                    if (pu == wheelPowerup)
                    {
                        realPowerup = newPowerupBase;
                    }
                }
            }

            PowerUpManager.Instance.ActivatePowerUp(realPowerup, chosenPowerupType);
        }
    }
}
