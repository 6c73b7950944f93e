/*
 * Shows a promotion's gem count and free-gem label on tk2d text meshes, filled once through Init.
 */
using UnityEngine;

public class OneTimePromotionItem : MonoBehaviour
{
    public tk2dTextMesh GemsAmount;
    public tk2dTextMesh FreeGemsAmount;

    public void Init(int gemsAmount, int freeGemsAmount)
    {
        GemsAmount.text = gemsAmount.ToString();

        string str = string.Format("{0} FREE", freeGemsAmount);
        FreeGemsAmount.text = str;

        // GetComponentsInChildren includes FreeGemsAmount itself, so every mesh in that hierarchy
        // gets the same text, such as "50 FREE" for 50, and is committed in the loop.
        tk2dTextMesh[] components = FreeGemsAmount.GetComponentsInChildren<tk2dTextMesh>();

        foreach (var item in components)
        {
            item.text = str;
            item.Commit();
        }

        GemsAmount.Commit();
    }
}
