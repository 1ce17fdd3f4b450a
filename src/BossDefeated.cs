/*
 * Fades a boss-defeated message and its backdrop in, holds them, then fades them out and
 * deactivates the object. The text comes from GameSystem.BossDefeated by the 1-based TextID.
 */
using UnityEngine;

[System.Serializable]
public class BossDefeated : MonoBehaviour
{
    private GlobalVar Global;
    private GameSystem GameSystem;
    private TextMesh Text;
    private SpriteRenderer BG;
    public int TextID;
    public float Sec = 1.5f;
    private float Count;

    public virtual void  Start (){
        Global = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent(typeof(GlobalVar));
        GameSystem = Camera.main.transform.Find("GameSystem").GetComponent<GameSystem>();

        Text = GetComponent<TextMesh>();
        BG = transform.Find("BG").GetComponent<SpriteRenderer>();

        Text.text = GameSystem.BossDefeated[TextID-1];
    }

    // Update is called once per frame
    public virtual void  Update (){
        Count += Time.deltaTime;
        // During the first Sec seconds the text alpha gains deltaTime/Sec per frame, so it reaches
        // about 1 from 0, while the backdrop rises a third as fast. For example, Sec 1.5 fades in
        // from 0 to 1.5 s and holds until 4.5 s.
        if(Count <= Sec){
            float Perc = Text.color.a + Time.deltaTime / Sec;
            var NewAlpha = Text.color;
            NewAlpha.a = Perc;
            Text.color = NewAlpha;

            Perc = BG.color.a + Time.deltaTime / Sec/3;
            var NewAlphaBG = BG.color;
            NewAlphaBG.a = Perc;
            BG.color = NewAlphaBG;
        }else if(Count > Sec *3){
            float Perc = Text.color.a - Time.deltaTime / Sec;
            var NewAlpha = Text.color;
            NewAlpha.a = Perc;
            Text.color = NewAlpha;

            Perc = BG.color.a - Time.deltaTime / Sec;
            var NewAlphaBG = BG.color;
            NewAlphaBG.a = Perc;
            BG.color = NewAlphaBG;

            if(Text.color.a <= 0){
                gameObject.SetActive(false);
            }   
        }
       
    }
}
