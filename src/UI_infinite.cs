/*
 * Fills the score, description and story text. setScore writes the same height line to the first
 * two scoreUI entries. setDescription expects a two-item array of description then story.
 * setTextSize sets the font sizes of those two texts.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_infinite : MonoBehaviour
{
    public float HeightScore;
    public string Description;
    public Text[] scoreUI;
    public Text desUI;
    public Text storyUI;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void setScore(float Height) {
        // A height of 12.3 shows as "Your Height:12.30m!!".
        string score_text = "Your Height:" + Height.ToString("f2") + "m!!";
        scoreUI[0].text = score_text;
        scoreUI[1].text = score_text;
    }

    public void setDescription(string[] _text) {
        desUI.text = _text[0];
        storyUI.text = _text[1];
    }
    public void setTextSize(int titleSize, int storySize) {
        desUI.fontSize = titleSize;
        storyUI.fontSize = storySize;
    }
}
