/*
 * Switches the scene between an underwater and a surface look every frame, depending on whether
 * this object's height is below underwaterLevel. Below it, the code sets fog, skybox, water
 * objects, depth of field and particle emitters for underwater, with fog colour and skybox blend
 * driven by TwoPointTravel.dist. Above it, the fog and skybox values captured when the component
 * was constructed are restored.
 */
using System;
using UnityEngine;

[Serializable]
public class UnderWater : MonoBehaviour
{
    public int     underwaterLevel = 7;
    public Color   fColor = new Color(0.0f, 0.4f, 0.7f, 0.6f);
    public float   fDensity = 0.04f;
    public GameObject topWater;
    public GameObject bottomWater;
    public DepthOfFieldEffect DepthOfFieldEffect;
    public Camera camera1;
    public GameObject effect1;
    public GameObject effect2;
    public GameObject effect3;

    public float   num;
    public float   r;
    public float   b;
    public float   g;
	public TwoPointTravel TwoPointTravel;

    public bool happen = false;

    /// <summary>
    /// These are read once when the component is constructed and written back every frame above the
    /// level.
    /// </summary>
    private bool    defaultFog = RenderSettings.fog;
    private Color   defaultFogColor = RenderSettings.fogColor;
    private float   defaultFogDensity = RenderSettings.fogDensity;
    private Material    defaultSkybox = RenderSettings.skybox;
    public Material noSkybox;

    public void Start()
    {
        // Needs a Camera on the same GameObject.
        GetComponent<Camera>().backgroundColor = new Color(0.0f, 0.4f, 0.7f, 0.6f);
    }

    public void Update()
    {
        if (this.transform.position.y < underwaterLevel)
        {
			num = TwoPointTravel.dist;
			// The happen flag limits this emitter switch to the first frame of each stay below the level.
			if(happen == false)
			{
	 	 	 effect1.GetComponent<ParticleEmitter>().emit = true;
	 	 	 effect2.GetComponent<ParticleEmitter>().emit = true;
	 	 	 if(effect3 != null)
	 	 	 	{
	 	 	 effect3.GetComponent<ParticleEmitter>().emit = false;
	 	 	 	}
				 happen = true;
			}
          

			RenderSettings.fog = true;
			
			// Each value falls linearly as num goes from 0 to 5000: num 0 gives 20, 101, 167 and
			// num 5000 gives 8, 39, 66, each later divided by 255; past about 8100 some go
			// negative.
			r = 20.0f - (12 * (num / 5000.0f));
			b = 101.0f - (62 * (num / 5000.0f));
			g = 167.0f - (101 * (num / 5000.0f));
            RenderSettings.fogColor = new Color(r / 255.0f, b / 255.0f, g / 255.0f);
            RenderSettings.fogDensity = fDensity;
            RenderSettings.skybox = noSkybox;

            // The swap runs only when both water objects are assigned.
            if (bottomWater != null && topWater != null)
            {
                bottomWater.active = true;
                topWater.active = false;
            }

            DepthOfFieldEffect.enabled = true;
			
			
			// The skybox here is noSkybox, assigned above; num/5000 is 0 at distance 0 and 1 at
			// 5000.
			RenderSettings.skybox.SetFloat("_Blend", num / 5000.0f);
          
        }
        else
        {
            // Clearing the flag lets the next descent rerun the one-time emitter switch.
            happen = false;
            effect1.GetComponent<ParticleEmitter>().emit = false;
            effect2.GetComponent<ParticleEmitter>().emit = false;
			 if(effect3 != null)
	 	 	 	{
	 	 effect3.GetComponent<ParticleEmitter>().emit = true; 
	 	 	 	}

            RenderSettings.fog = defaultFog;
            RenderSettings.fogColor = defaultFogColor;
            RenderSettings.fogDensity = defaultFogDensity;
            RenderSettings.skybox = defaultSkybox;
            
            if (bottomWater != null && topWater != null)
             {
                 bottomWater.active = false;
                 topWater.active = true;
             }
            DepthOfFieldEffect.enabled = false;
        }
    }

    public void Main()
		{
		}
}
