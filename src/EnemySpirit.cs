/*
 * Moves a spirit sprite upward at Speed units per second while fading its alpha by half a unit per
 * second, and destroys it TimeToLive seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpirit : MonoBehaviour
{
    GlobalVar Global;
    
    SpriteRenderer SpriteRenderer;
    
    public System.Single Speed;
    
    public System.Single TimeToLive;
    
    /// <summary>
    /// These defaults apply when the object is constructed; values serialized on the component are
    /// applied after this.
    /// </summary>
    public EnemySpirit()
    {
        Speed = 2;
        TimeToLive = 1.5f;
    }

    public virtual void Start()
    {
        Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        SpriteRenderer = GetComponent<SpriteRenderer>();
        // The destroy timer is independent of Global.Pause, so a paused spirit still disappears on
        // schedule; with the defaults, alpha 1 has fallen to 0.25 by then.
        Destroy(gameObject, TimeToLive);
    }

    public virtual void Update()
    {
        if (!Global.Pause)
        {
            transform.position = new Vector3(transform.position.x,transform.position.y + (Speed * Time.deltaTime), transform.position.z);

            var Cor = SpriteRenderer.color.a - (Time.deltaTime/2);
            var ColorAlpha = SpriteRenderer.color;
                
            
            ColorAlpha.a = Cor;

            SpriteRenderer.color = ColorAlpha;
        }
    }
}
