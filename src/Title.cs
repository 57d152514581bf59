/*
 * Runs the title screen. On start it restores the saved graphics level and money; its button
 * handlers load the game scene, animate the graphics and missions panels, and change quality.
 * Graphics levels 0, 1 and 3 map straight to quality levels and are saved under GraphicLevel. The
 * button for the active level is disabled to show it as the current choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour
{
    public Animator graphicsPanelAnim;
    public Animator missionsPanelAnim;

    public Button graphicLow;
    public Button graphicMed;
    public Button graphicHigh;

    public Text moneyText;
    

	void Start ()
    {
        // On first launch the lowest level is used.
        if (PlayerPrefs.HasKey("GraphicLevel") == false)
        {
            PlayerPrefs.SetInt("GraphicLevel",0);
        }

        if (PlayerPrefs.GetInt("GraphicLevel") == 0)
        {
            graphicLow.interactable = false;
            QualitySettings.SetQualityLevel(0);
        }
        else if (PlayerPrefs.GetInt("GraphicLevel") == 1)
        {
            graphicMed.interactable = false;
            QualitySettings.SetQualityLevel(1);
        }
        else if (PlayerPrefs.GetInt("GraphicLevel") == 3)
        {
            graphicHigh.interactable = false;
            QualitySettings.SetQualityLevel(3);
        }

        // A new player starts with 100 money; gameplay code later saves totals under the same key.
        if (PlayerPrefs.HasKey("Money") == false)
        {
            PlayerPrefs.SetInt("Money",100);
        }
        moneyText.text = PlayerPrefs.GetInt("Money").ToString();


	}

	void Update ()
    {
		
	}

    public void Play()
    {
        // Loads the scene with build index 1.
        Application.LoadLevel(1);
    }

    public void GraphicsIn()
    {
        graphicsPanelAnim.Play("GraphicsIn");
    }

    public void GraphicsOut()
    {
        graphicsPanelAnim.Play("GraphicsOut");
    }

    public void MissionsIn()
    {
        missionsPanelAnim.Play("MissionsIn");
    }

    public void MissionsOut()
    {
        missionsPanelAnim.Play("MissionsOut");
    }

    /// <summary>
    /// Each graphics handler applies its quality level, saves it, and disables only its own button
    /// while re-enabling the other two.
    /// </summary>
    public void GraphicsLow()
    {
        QualitySettings.SetQualityLevel(0);
        PlayerPrefs.SetInt("GraphicLevel",0);
        graphicLow.interactable = false;
        graphicMed.interactable = true;
        graphicHigh.interactable = true;

    }

    public void GraphicsMed()
    {
        QualitySettings.SetQualityLevel(1);
        PlayerPrefs.SetInt("GraphicLevel",1);
        graphicLow.interactable = true;
        graphicMed.interactable = false;
        graphicHigh.interactable = true;
    }

    public void GraphicsHigh()
    {
        QualitySettings.SetQualityLevel(3);
        PlayerPrefs.SetInt("GraphicLevel",3);
        graphicLow.interactable = true;
        graphicMed.interactable = true;
        graphicHigh.interactable = false;
    }

    void Advert()
    {
        AdmobAd.Instance().LoadInterstitialAd();
        Debug.Log("Advert"); 
    }
}
