/*
 * Pre-creates pools of effect objects and publishes them through static fields, so other scripts
 * can show an effect with calls such as FXManager.bamFX.GetEffect(position, scale). The pools
 * exist only after this component's Start has run. The bam and pow pools sit under a UI canvas and
 * are placed by screen position, while the sand and water pools stay in world space.
 */
using UnityEngine;
using UnityEngine.UI;

// менеджер эффектов
public class FXManager : MonoBehaviour
{
    public static GameObject pow, bam;

    public  GameObject bamPref, powPref, sandPref, waterPref, sand2Pref;
    public static PullFX bamFX, powFX, waterFX, sandFX, sand2FX;

    public Transform canvasFX; // трансформ канваса для эффектов без частиц


    void Awake()
    {
     
    }
    void Start()
    {
        bamFX = new PullFX(bamPref, 2, true, canvasFX);
        powFX = new PullFX(powPref, 2, true, canvasFX);

        sandFX = new PullFX(sandPref, 1, false, canvasFX);
        waterFX = new PullFX(waterPref, 2, false, canvasFX);

        bam = bamPref;
    }
}


// класс пула эффектов
public class PullFX
{
    GameObject[] massObject;
    int counter;
    bool isCanvas;
	
    /// <summary>
    /// Instantiates count inactive copies up front, and canvas effects are parented to the given
    /// canvas. Count must be at least 1 for GetEffect to have an object to use.
    /// </summary>
    public PullFX(GameObject effect, int count, bool isCanvas, Transform canvas)
    {
        counter = 0;
        this.isCanvas = isCanvas;
        massObject = new GameObject[count];

        for (int g = 0; g < count; g++)
        {
            massObject[g] = GameObject.Instantiate(effect);
            massObject[g].SetActive(false);

            if (isCanvas == true)
               massObject[g].transform.SetParent(canvas);
        }   
    }
    /// <summary>
    /// Uses the copies in turn: with two copies, calls take 0, 1, 0, 1, so a third effect takes
    /// over the first copy. Canvas copies need an Image and a main camera, because the world
    /// position is turned into screen coordinates.
    /// </summary>
    public void GetEffect(Vector3 positionEffect, float scale)
    {
        if (isCanvas == false)
        {
            massObject[counter].transform.position = positionEffect;
        }
        else
        {
            massObject[counter].GetComponent<Image>().rectTransform.position = Camera.main.WorldToScreenPoint(positionEffect);
        }

        massObject[counter].transform.localScale = new Vector3(scale, scale, scale);
        massObject[counter].SetActive(true); counter++;

        if (counter == massObject.Length)
        {
            counter = 0;
        }
    }
}
