/*
 * Sends a firework trail straight along its up axis. Go sets the angle, places the trail 0.25
 * units from the peg, and sets its velocity and color. Update spends MaxTravelDistance at
 * MoveSpeed per second and removes the trail when the budget runs out. Entering an explodable
 * object's trigger spawns a firework there and activates and destroys every explodable within
 * ExplosionRadius. Both endings notify the applier through TrailVanished.
 */
using UnityEngine;

public class FireworkTrail : MonoBehaviour
{
    public float MoveSpeed;
    public GameObject Firework;
    public float ExplosionRadius;
    public float MaxTravelDistance;

    private TripleFireworksPowerupApplier applier;
    private Color color;

    void Start()
    {
        
    }

    void Update()
    {
        // The budget shrinks by speed times frame time rather than by distance actually moved; for
        // example, speed 5 and a budget of 3 lasts 0.6 s.
        MaxTravelDistance -= MoveSpeed * Time.deltaTime;
        if (MaxTravelDistance <= 0)
        {
            if (applier)
            {
                applier.TrailVanished();
            }
            Destroy(gameObject);
        }
    }

    public void Go(TripleFireworksPowerupApplier applier, Vector3 pegPosition, float angle, Color color)
    {
        this.applier = applier;
        transform.localEulerAngles = new Vector3(0, 0, angle);
        transform.position = pegPosition + transform.up * 0.25f;
        GetComponent<Rigidbody2D>().velocity = transform.up * MoveSpeed;
        GetComponent<FireworkColor>().Color = color;
        this.color = color;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Utils.IsExplodable(other.gameObject))
        {
            GameObject fw = Instantiate(Firework, other.transform.position, Quaternion.identity) as GameObject;
            fw.GetComponent<FireworkColor>().Color = color;
            // The explosion circle is centred on the trail itself, not on the object it touched.
            Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, ExplosionRadius);
            foreach (Collider2D hit in hits)
            {
                if (Utils.IsExplodable(hit.gameObject))
                {
                    // The power-up is triggered before the object is destroyed by power-up, so its
                    // effect starts first.
                    hit.gameObject.SendMessage("TryActivatePowerUp");
                    hit.gameObject.SendMessage("DestroyByPowerUp");
                }
            }
            if (applier)
            {
                applier.TrailVanished();
            }
            Destroy(this.gameObject);
        }
    }
}
