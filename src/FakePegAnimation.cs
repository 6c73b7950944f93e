/*
 * Eases the object from StartPosition to EndPosition over one second, then destroys it on the
 * first frame progress reaches 1.
 */
using UnityEngine;

public class FakePegAnimation : MonoBehaviour
{
    public SpriteRenderer FakeSpriteRenderer;
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    
    private float time = 1f;
    private float progress = 0;
    private float rate;

    void Start()
    {
        // With time 1, the rate is 1 per second, so progress crosses 1 after about one second of
        // frames.
        rate = 1 / time;
    }

    // Update is called once per frame
    void Update()
    {
        if(progress < 1)
        {
            transform.position = Utils.easeSineX3SineOut(StartPosition, EndPosition, progress);
            progress += rate * Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
