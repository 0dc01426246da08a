/*
 * Moves an object steadily toward negative x at the current game speed and destroys it once it has
 * passed the left edge, first returning its shadows to the ObjectsUtil pool. For objects tagged
 * LevelWave it also measures the world x span of all their transforms each frame and stores it in
 * levelWaveSizeX, which GenerationManager uses to decide when the next wave may spawn.
 */
using UnityEngine;

public class ObjectScroller : MonoBehaviour {
    public float speed;
    private Vector3 destination;
    private Color spriteCol;
    
    public float levelWaveSizeX;

    void Start () {
        speed = HudManager.gameSpeed;
        // The target is 1000 units to the left, so MoveTowards acts as a constant-speed slide that
        // in practice never arrives.
        destination = new Vector3(this.gameObject.transform.position.x - 1000f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
    }

    void SetSpeed (float val) {
        speed = val;
    }

    void SetButtonAlpha (float val) {
        spriteCol = this.gameObject.GetComponent<tk2dSprite>().color;
        spriteCol = new Color(spriteCol.r, spriteCol.g, spriteCol.b, val);
        
        this.gameObject.GetComponent<tk2dSprite>().color = spriteCol;
    }

    void Update () {
        this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, destination, speed*Time.deltaTime);

        // Speed is refreshed from the global game speed after moving, so a change takes effect
        // from the next frame.
        speed = (!HudManager.gameOver) ? HudManager.gameSpeed : HudManager.gameSpeed;
        
        levelWaveSizeX = 0;
        if(this.gameObject.tag == "LevelWave") {
            // The span includes the root's own transform, since GetComponentsInChildren returns it
            // too.
            float minXPoint = 99999;
            float maxXPoint = -99999;

            Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
            foreach(Transform item in children) {
                if(item.position.x < minXPoint) {
                    minXPoint = item.position.x;
                }
                if(item.position.x > maxXPoint) {
                    maxXPoint = item.position.x;
                }
            }

            float levelWaveSizeX = maxXPoint - minXPoint;
            this.levelWaveSizeX = levelWaveSizeX;
            
            // Waves are kept until their right edge reaches x = -7; other objects are removed at x
            // = -10.
            if( this.gameObject.transform.position.x + levelWaveSizeX <= -7 ) {
                Shadow[] shadows = this.gameObject.GetComponentsInChildren<Shadow>();
                foreach( Shadow shadow in shadows ) {
                    ObjectsUtil.RecycleShadow(shadow.gameObject);
                }
    
                Destroy( this.gameObject );
            }
        } else {
            if(this.gameObject.transform.position.x <= -10) {
                Shadow[] shadows = this.gameObject.GetComponentsInChildren<Shadow>();
                foreach( Shadow shadow in shadows ) {
                    ObjectsUtil.RecycleShadow(shadow.gameObject);
                }

                Destroy (this.gameObject);
            }
        }
        
    }
    
    
    void OnDrawGizmos() {   
        if(this.gameObject.collider != null)
        {
            Gizmos.DrawWireCube(this.gameObject.collider.transform.position, collider.bounds.extents * 2);
        }
    }
}
