using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//This is the most important script in our design, it handles some data, and helps with the UI stuff
public class SelectionScript : MonoBehaviour
{
	//This are the main wardrobe objects and where we store the objects loaded from the XML for easy access.
	public Wardrobe levelEyes;
	public Wardrobe levelLips;
	public Wardrobe levelHair;
	public Wardrobe levelDresses;
	public Wardrobe levelBottoms;
	public Wardrobe levelShoes;
	public Wardrobe levelEarrings;
	public Wardrobe levelAccessories;
	public Wardrobe levelNecklaces;

	//This is the Girl Template, the one that has all the bases
	public Image girlSprite;
	//We have an array with the 3 possible (currently) tones for the girls
	public Sprite[] girlSkins;
	//With the eyes for each girl
	public Texture[] girlEyes;
	//And with the Lips, a universal one
	public Texture girlLip;

	//The Particle Emitter for when you Select one Clothing
	public ParticleEmitter pe;
	//This array stores all the references to our Raw Imageses
	public RawImage[] slots;
	//This array stores all the effects for easy control over them.
	public ParticleSpiralEffect[] effects;

	//And we store this to know where we should scroll
	public ScrollRect rect;

	//The Button Prefabs
	public GameObject[] makeupButtons;
	public GameObject[] stuffButtons;
	//This makes all those buttons easy o instantiate
	public PopulateMenu sl;

	public SliderScript slider;
	public LevelUI lui;

	//Gets the wardrobe objects from the level data
	private void Start () {
		rect = gameObject.GetComponent<ScrollRect>();
		levelEyes = LevelData.levelEyes;
		levelLips = LevelData.levelLips;
		levelHair = LevelData.levelHair;
		levelDresses = LevelData.levelDresses;
		levelShoes = LevelData.levelShoes;
		levelEarrings = LevelData.levelEarrings;
		levelNecklaces = LevelData.levelNecklaces;
		levelAccessories = LevelData.levelAccessories;

		Loader.loaded = true;
	}


	//Each of this functions receive the id of that item from the item button, find the item based on that, and send it to
	//The LoadSomething function
	public void LoadEyes(string num){
		LoadGeneric (num, levelEyes, "Eyes/", 0);
	}

	public void LoadDress(string num){
		LoadGeneric (num, levelDresses, "Dresses/", 3);
	}

	public void LoadLips(string num){
		LoadGeneric (num, levelLips, "Lips/", 1);
	}

	public void LoadAccessory(string num){
		LoadGeneric (num, levelAccessories, "Accessories/", 6);
	}

	public void LoadHair(string num){
		LoadGeneric (num, levelHair, "Hair/", 2);
	}

	public void LoadShoes(string num){
		LoadGeneric (num, levelShoes, "Shoes/", 4);
	}

	public void LoadNecklaces(string num){
		LoadGeneric (num, levelNecklaces, "Necklaces/", 5);
	}
	//This function selects the right Raw Image, Sets it's position, sets the paricle emitter from the right spot too, 
	//Set it's Texture, Sets his Shader Material, and Iterates for a Child Element if there's one.
	private void LoadGeneric(string num, Wardrobe wardrobe, string path, int reload){
		//This is the raw image we will change
		RawImage slot = null;
		
		//This gets the Item from the wardrobe based on the ID
		Item item = wardrobe.GetItemByID(int.Parse(num));

		//This gets the Right Raw Image we will clothe
		slot = slots [item.slot];
		// The pick is recorded in the clothes array under the same index as its RawImage, so slots
		// and clothes must stay index-aligned.
		lui.girlToClothe.clothes [item.slot] = item;

		//These if's are for covering elements
		if (item.slot == 9) {
			slots [1].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[1] = new Item(-1,string.Empty);
		}
		if (item.slot == 6) {
			slots [16].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[16] = new Item(-1,string.Empty);
			slots [2].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[2] = new Item(-1,string.Empty);
		}
		if (item.slot == 7) {
			slots [5].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[5] = new Item(-1,string.Empty);
			slots [3].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[3] = new Item(-1,string.Empty);
		}
		if (item.slot == 5){
			slots [7].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[7] = new Item(-1,string.Empty);
			slots [3].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[3] = new Item(-1,string.Empty);
		}
		if (item.slot == 13){
			slots [0].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[0] = new Item(-1,string.Empty);
			slots [14].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[14] = new Item(-1,string.Empty);
			slots [15].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[15] = new Item(-1,string.Empty);
		}
		if (item.slot == 14){
			slots [0].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[0] = new Item(-1,string.Empty);
			slots [13].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[13] = new Item(-1,string.Empty);
			slots [15].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[15] = new Item(-1,string.Empty);
		}
		if (item.slot == 15){
			slots [0].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[0] = new Item(-1,string.Empty);
			slots [13].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[13] = new Item(-1,string.Empty);
			slots [14].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[14] = new Item(-1,string.Empty);
		}
		if (item.slot == 16) {
			slots [6].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[6] = new Item(-1,string.Empty);
			slots [2].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[2] = new Item(-1,string.Empty);
		}
		// Items of subtype 2 clear slots 6, 16 and 2, then put the default inner bottom back in
		// slot 16 with the same material as slot 7 so both inner pieces share one hue.
		if (item.subtype == 2) {
			slots [6].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[6] = new Item(-1,string.Empty);
			slots [16].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[16] = new Item(-1,string.Empty);
			slots [2].rectTransform.sizeDelta = Vector2.zero;
			lui.girlToClothe.clothes[2] = new Item(-1,string.Empty);
			slots [16].texture = Resources.Load<Texture>("Dresses/InnerBottom");
			slots [16].rectTransform.localPosition = new Vector2 (6f,38.8f);
			slots [16].rectTransform.sizeDelta = new Vector2 (100.146f, 49.076f);
			slots [16].material = slots [7].material;
		}
		// Picking slot 6 or 16 while a subtype 2 item sits in slot 5 or 7 removes those items
		// along with slot 3 and restores the default inner top with a fresh shader at hue 0.
		if (item.slot == 6 || item.slot == 16) {
			if (lui.girlToClothe.clothes [5].subtype == 2 || lui.girlToClothe.clothes [7].subtype == 2) {
				slots [5].rectTransform.sizeDelta = Vector2.zero;
				lui.girlToClothe.clothes [5] = new Item (-1, string.Empty);
				slots [7].rectTransform.sizeDelta = Vector2.zero;
				lui.girlToClothe.clothes [7] = new Item (-1, string.Empty);
				slots [3].rectTransform.sizeDelta = Vector2.zero;
				lui.girlToClothe.clothes [3] = new Item (-1, string.Empty);
				slots [7].texture = Resources.Load<Texture>("Dresses/InnerTop");
				slots [7].rectTransform.localPosition = new Vector2 (-6.8f,171.9f);
				slots [7].rectTransform.sizeDelta = new Vector2 (94.334f, 81.254f);
				slots [7].material = new Material(Shader.Find("Custom/HSVShader"));
				slots [7].material.SetFloat("_HueShift", 0);
			}
		}
		//This is a basic function for clothing step 1
		slot.enabled = true; 
		// The texture path is the folder prefix plus the element number, for example "Dresses/"
		// and 12 give "Dresses/12".
		slot.texture = Resources.Load<Texture> (path+item.element.ToString ());
		slot.rectTransform.localPosition = item.Position ();
		// A z of -50 is used for the emitter so the burst sits in front of the clothing images.
		pe.gameObject.GetComponent<RectTransform>().localPosition =  new Vector3(item.Position ().x, item.Position ().y, -50f);
		pe.emit = true;
		StartCoroutine (stopEmission (pe));
		slot.material = item.mat;
		// The slider now edits the picked item's material, and its handle is moved to that
		// material's current hue so the control starts where the item already is.
		slider.m = item.mat;
		slider.s.value = item.mat.GetFloat ("_HueShift");
		// A child item is loaded after the slider is set, and LoadChild points the slider at each
		// child's material in turn, so the last item in the chain ends up driven by the slider.
		if (item.childItem != null) {
			LoadChild (item.childItem, path);
		}
		// The size is set last, which also shows the slot again if a clash block above zeroed it.
		slot.rectTransform.sizeDelta = item.Size ();
		//Once we've updated, we need to change the done button visuals.
		lui.updateDoneBtn ();

	}

	//Just stops emitting particles after a while
	IEnumerator stopEmission(ParticleEmitter emitter){
		// Leaving the emitter on for 0.3 seconds gives one short burst for each pick.
		yield return new WaitForSeconds (0.3f);
		emitter.emit = false;
	}

	//This function is for the child items
	private void LoadChild(Item i, string path){
		RawImage slot = null;
		slot = slots [i.slot];

		slot.enabled = true; 
		slot.texture = Resources.Load<Texture> (path + i.element.ToString());
		slot.rectTransform.localPosition = i.Position ();
		slot.material = i.mat;
		slider.m = i.mat;
		slot.rectTransform.sizeDelta = i.Size ();

		if (i.childItem != null) {
			LoadChild (i.childItem, path);
		}
	}

	//This two functions send the right Category ID to the  LoadMenu Function.
	public void LoadMakeup(){
		sl.LoadMenu (0);
	}

	public void LoadStuff(){
		sl.LoadMenu (6);
	}

	//This loads default outfit, matches the Eye color based on the Skin Tone and the Lips.
	public void loadDefaults(){
		// Every slot starts hidden, and only the defaults set below are given a size again.
		for (int i = 0; i < slots.Length; i++) {
			slots [i].rectTransform.sizeDelta = Vector2.zero;
		}

		// Random.Range with int bounds leaves out the upper one, so the tone is 0, 1 or 2 and
		// indexes both girlSkins and girlEyes.
		int randomTone = UnityEngine.Random.Range (0, 3);

		lui.girlToClothe.modelNumber = randomTone;

		girlSprite.sprite = girlSkins[randomTone];

		float randomColorLip = UnityEngine.Random.Range (0, 360);
		slots [7].texture = Resources.Load<Texture> ("Dresses/InnerTop");
		slots[7].rectTransform.localPosition = new Vector2 (-6.8f,171.9f);
		slots [7].rectTransform.sizeDelta = new Vector2 (94.334f, 81.254f);
		slots [7].material = new Material(Shader.Find("Custom/HSVShader"));
		slots [7].material.SetFloat("_HueShift", randomColorLip);
		slots [16].texture = Resources.Load<Texture> ("Dresses/InnerBottom");
		slots [16].rectTransform.localPosition = new Vector2 (6f,38.8f);
		slots [16].rectTransform.sizeDelta = new Vector2 (100.146f, 49.076f);
		// The inner bottom shares the inner top's material, so a single hue shift colours both.
		slots [16].material = slots [7].material;

		slots [11].texture = girlEyes[randomTone];
		slots [11].material = new Material(Shader.Find("Custom/HSVShader"));
		slots [11].rectTransform.localPosition = new Vector2 (-1.2f, 271.8f);
		slots [11].rectTransform.sizeDelta = new Vector2 (47, 18f);

		slots [12].texture = girlLip;
		// The lips share the eyes' material, so a hue change on one shows on the other.
		slots [12].material = slots [11].material;
		slots [12].rectTransform.localPosition = new Vector2 (-2.14f,245.16f);
		slots [12].rectTransform.sizeDelta = new Vector2 (16.29f, 8.4726f);

		slots [9].texture = Resources.Load<Texture> ("Hair/0");
		slots [9].rectTransform.localPosition = new Vector2 (-2.2f,292f);
		slots [9].rectTransform.sizeDelta = new Vector2 (57.4f, 63.4f);
		slots [9].material = new Material(Shader.Find("Custom/HSVShader"));
		// The default hair gets a hue shift between 0 and 19.
		slots [9].material.SetFloat("_HueShift", UnityEngine.Random.Range(0,20));

	}
}
