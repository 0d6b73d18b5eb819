/*
 * Shows a panel for entering an OBJ URL and a texture URL, then downloads both in coroutines that
 * run at the same time. The texture is written into the default material's main texture. Each mesh
 * parsed from the OBJ text becomes a new selectable prop that uses that material. Download or
 * parse failures set showerror, which shows an error panel until OK clears it. The import panel is
 * shown while the GUI script's showObjImportPanelCount is positive.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ObjImportTest : MonoBehaviour
{
	public string objFileName;

	public string textureFileName;

	public Material defaultMaterial;

	public Texture2D theTexture;

	public GameObject loadingText;

	public GUIScript guiscript;

	public Texture2D panelbg;

	public GUISkin myskin;

	public bool showerror;

	public ObjImportTest()
	{
		objFileName = "http://www.models.example/Monkey.obj";
		textureFileName = "http://www.models.example/Flagstone2.png";
	}

	public virtual void Start()
	{
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
	}

	public virtual void OnGUI()
	{
		// Import and Cancel both close the panel by setting this count on the GUI script to zero.
		if (guiscript.showObjImportPanelCount > 0)
		{
			GUI.BeginGroup(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 300, 500f, 400f));
			GUI.skin = myskin;
			float ypos = 10f;
			GUI.DrawTexture(new Rect(0f, 0f, 500f, 400f), panelbg);
			GUI.Label(new Rect(200f, ypos, 200f, 32f), "Import OBJ file from this URL");
			ypos += 60f;
			GUI.Label(new Rect(50f, ypos, 200f, 30f), "OBJ file URL");
			ypos += 40f;
			// Each URL field keeps at most 500 characters.
			objFileName = GUI.TextField(new Rect(50f, ypos, 400f, 30f), objFileName, 500);
			ypos += 40f;
			GUI.Label(new Rect(50f, ypos, 200f, 30f), "Texture file URL");
			ypos += 40f;
			textureFileName = GUI.TextField(new Rect(50f, ypos, 400f, 30f), textureFileName, 500);
			ypos += 80f;
			if (GUI.Button(new Rect(100f, ypos, 120f, 30f), "Import"))
			{
				// The two downloads run side by side, and either may finish first.
				StartCoroutine(ImportTextureFromWeb());
				StartCoroutine(ImportObjFromWeb());
				guiscript.showObjImportPanelCount = 0;
			}
			if (GUI.Button(new Rect(250f, ypos, 120f, 30f), "Cancel"))
			{
				guiscript.showObjImportPanelCount = 0;
			}
			GUI.EndGroup();
		}
		if (showerror)
		{
			GUI.BeginGroup(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 300, 350f, 350f));
			GUI.DrawTexture(new Rect(0f, 0f, 350f, 350f), panelbg);
			GUI.Label(new Rect(80f, 100f, 200f, 200f), "There was en error loading the OBJ\n file from the URL.");
			if (GUI.Button(new Rect(150f, 250f, 120f, 40f), "OK"))
			{
				showerror = false;
			}
			GUI.EndGroup();
		}
	}

	public virtual IEnumerator ImportTextureFromWeb()
	{
		WWW www = new WWW(textureFileName);
		// A failed fetch leaves the texture as it was.
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			// The default material's main texture must be a Texture2D, because the image is loaded
			// into it in place.
			www.LoadImageIntoTexture((Texture2D)defaultMaterial.mainTexture);
		}
		Debug.Log(textureFileName);
	}

	public virtual IEnumerator ImportObjFromWeb()
	{
		// The loading text is hidden at the end of a parsed file, or on a download error.
		loadingText.active = true;
		loadingText.guiText.text = "Loading...";
		WWW www = new WWW(objFileName);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			showerror = true;
			print("Error reading .obj file:\n" + www.error);
			loadingText.active = false;
			yield break;
		}
		// Every result is handled: a failed one sets showerror but does not stop later ones from
		// being built.
		Result[] results = ObjReader.use.ReadFile(www.text);
		foreach (Result result in results)
		{
			if (result.succeeded)
			{
				if (result.warnMessage != string.Empty)
				{
					print(result.warnMessage);
				}
				// The new object starts at the origin, so the step below leaves it at y = 5.
				GameObject newObject = new GameObject("Obj: " + result.objName, new Type[2]
				{
					typeof(MeshRenderer),
					typeof(MeshFilter)
				});
				newObject.renderer.material = defaultMaterial;
				newObject.GetComponent<MeshFilter>().mesh = result.objMesh;
				newObject.GetComponent<MeshFilter>().mesh.RecalculateBounds();
				Vector3 position = newObject.transform.position;
				position.y = newObject.transform.position.y + 5f;
				newObject.transform.position = position;
				newObject.tag = "Prop";
				newObject.AddComponent("BoxCollider");
				BoxCollider boxCollider = (BoxCollider)newObject.GetComponent("BoxCollider");
				boxCollider.isTrigger = true;
				newObject.AddComponent("PropScript");
				PropScript propScript = (PropScript)newObject.GetComponent("PropScript");
				// Each prop is marked selected, so when a file yields several meshes all of them
				// start selected.
				propScript.selected = true;
				propScript.horizontalSpeed = 0.5f;
				propScript.verticalSpeed = 0.5f;
				propScript.hMoveSpeed = 0.01f;
				propScript.vMoveSpeed = 0.01f;
			}
			else
			{
				print(result.errorMessage);
				showerror = true;
			}
		}
		// Reached after all results, so the loading text hides even when some meshes failed.
		loadingText.active = false;
	}

	public virtual void Main()
	{
	}
}
