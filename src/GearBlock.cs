/*
 * Opens a two-part block by sliding the upper half up and the lower half down to OpenDistance,
 * turning its gears while it moves. The save flag is set when opening starts, so a block already
 * flagged in Awake is placed fully open at once. In that case only this component is removed, not
 * the object. The collider is turned off only after the upper half arrives, so the passage stays
 * blocked during the animation.
 */
using UnityEngine;

[System.Serializable]
public class GearBlock : MonoBehaviour
{
    GlobalVar Global;
    
    Transform BlockUp;
    
    Transform BlockDown;

    Transform Gear1;
    Transform Gear2;
    Transform Gear3;

    Transform Chains;
    
    public System.Int32 ID;
    
    public float OpenDistance;
    
    public System.Boolean StartOpening;

    public virtual void Awake()
    {
        this.Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
        this.BlockUp = transform.Find("BlockUp");
        this.BlockDown = transform.Find("BlockDown");
        
        this.Gear1 = transform.Find("Gear1");
        this.Gear2 = transform.Find("Gear2");
        this.Gear3 = transform.Find("Gear3");
        
        this.Chains = transform.Find("Chains");

        // Blocks[ID-1] is set in SetOpen, so leaving mid-animation still restores the block fully
        // open on the next load.
        if (this.Global.GameData.Blocks[ID-1])
        {
            this.BlockUp.localPosition = new Vector3(BlockUp.localPosition.x,OpenDistance,BlockUp.localPosition.z);
            this.BlockDown.localPosition = new Vector3(BlockDown.localPosition.x,-OpenDistance,BlockDown.localPosition.z);
            GetComponent<Collider2D>().enabled = false;
            // Destroying only this component leaves the halves visible in their open positions.
            Destroy(this);
        }
    }

    public virtual void SetOpen()
    {
        GetComponent<AudioSource>().Play();
        this.StartOpening = true;
        this.Global.GameData.Blocks[ID-1] = true;
    }
    
    public virtual void Update()
    {
        if (this.StartOpening)
        {
            // Both halves move at 0.6 units per second, so with OpenDistance 1.2 from a start at 0
            // the opening takes 2 seconds.
            BlockUp.localPosition = Vector3.MoveTowards(BlockUp.localPosition,
                new Vector3(BlockUp.localPosition.x, OpenDistance, BlockUp.localPosition.z), 0.6f*Time.deltaTime);
            BlockDown.localPosition = Vector3.MoveTowards(BlockDown.localPosition, new Vector3(BlockDown.localPosition.x, -OpenDistance, BlockDown.localPosition.z),
                0.6f*Time.deltaTime);
            
            // Completion is judged by the upper half alone; MoveTowards lands exactly on the
            // target, so this equality becomes true.
            if (this.BlockUp.localPosition.y != OpenDistance)
            {
                // The gears turn at -50, 100 and 150 degrees per second, scaled by frame time.
                this.Gear1.Rotate(new Vector3(0,0,-50 * Time.deltaTime));
                this.Gear2.Rotate(new Vector3(0,0,100 * Time.deltaTime));
                this.Gear3.Rotate(new Vector3(0,0,150 * Time.deltaTime));
            }
            else
            {
                GetComponent<Collider2D>().enabled = false;
                GetComponent<AudioSource>().Stop();
                this.StartOpening = false;
            }
        }
    }
}
