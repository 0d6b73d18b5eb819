// The engine's part: builds in code the scene that the engine would load, out of the real scripts.
// Every Texture, GUISkin, Material and AudioClip field gets a blank placeholder named after the field.
using System;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	/// <summary>
	/// Each object joins the scene as soon as it is constructed, because the GameObject constructor
	/// adds it to Scene.objects. The parent is set before the position, and the position setter
	/// converts through the parent, so the position given here is a world position.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
	{
		GameObject obj = new GameObject(name) { tag = tag };
		if (parent != null) obj.transform.parent = parent;
		obj.transform.position = position;
		return obj;
	}

	// Adds the component and gives its empty art fields their placeholders.
	static T Add<T>(GameObject obj) where T : Component
	{
		T component = obj.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// A field that already holds a value, for example from its own initialiser, is left as
			// it is; only null art fields get a placeholder.
			if (f.GetValue(component) != null) continue;
			// Any field typed Texture or a subclass of it qualifies, but GUISkin, Material and
			// AudioClip must equal the field type exactly, so a field declared as one of their
			// subclasses stays null.
			if (typeof(Texture).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GUISkin) || f.FieldType == typeof(Material) || f.FieldType == typeof(AudioClip))
			{
				// The placeholder is built through the field type's parameterless constructor and
				// named after the field, so a field called icon prints as "icon" because
				// Object.ToString returns the name.
				UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				art.name = f.Name;
				f.SetValue(component, art);
			}
		}
		return component;
	}

	/// <summary>
	/// Gives the object a cube collider of the given edge length, centred on it, which
	/// Physics.Raycast can hit. Size is set after Add, so it overrides any bounds that
	/// BoxCollider.OnAdded took from a MeshFilter.
	/// </summary>
	static void Box(GameObject obj, float size) { Add<BoxCollider>(obj).size = new Vector3(size, size, size); }

	static GameObject Joint(Transform root, string name, Vector3 position, string type, string mode)
	{
		// Joints are tagged Joint and put on layer 9 under the character root, so a raycast whose
		// layer mask lacks bit 9 passes through them.
		GameObject joint = Make(name, position, "Joint", root);
		joint.layer = 9;
		Box(joint, 0.3f);
		Add<MeshRenderer>(joint);
		// One mode string sets both rotationmode and translateMode, and every joint gets the same
		// speeds and export flags.
		JointScript script = Add<JointScript>(joint);
		script.jointname = name;
		script.jointtype = type;
		script.rotationmode = mode;
		script.translateMode = mode;
		script.horizontalSpeed = script.verticalSpeed = 1;
		script.hMoveSpeed = script.vMoveSpeed = 0.01f;
		script.exportTranslate = script.exportRotation = true;
		return joint;
	}

	public static GameObject Character(string name, string charactername, bool prefab)
	{
		// The root carries the CharacterScript. With prefab true, the whole character, joints
		// included, is kept out of frames and tag searches, because GameObject.inScene checks
		// isPrefab on every parent.
		GameObject root = Make(name, Vector3.zero, "Character");
		root.isPrefab = prefab;
		Add<CharacterScript>(root).charactername = charactername;
		GameObject body = Make("Body", Vector3.zero, "Untagged", root.transform);
		// The body gets two materials, skin first and clothes second, in place of the single empty
		// slot that Renderer starts with.
		Add<MeshRenderer>(body).materials = new Material[] { new Material("skin"), new Material("clothes") };
		Add<SilhouetteScript>(body);
		JointScript mover = Joint(root.transform, "MainMover", new Vector3(0, 1, 0), "IK", "XY").GetComponent<JointScript>();
		mover.IKCanRotate = true;
		Joint(root.transform, "Spine", new Vector3(0, 1.5f, 0), "Normal", "XY");
		Joint(root.transform, "Head", new Vector3(0, 2, 0), "Normal", "YZ");
		Joint(root.transform, "Arm", new Vector3(0.6f, 1.5f, 0), "Normal", "XY");
		JointScript hand = Joint(root.transform, "HandIK_L", new Vector3(0.9f, 1.2f, 0), "IK", "XY").GetComponent<JointScript>();
		hand.proxyselector = 1;
		hand.proxyobjectname = "Arm";
		Joint(root.transform, "HandIK_R", new Vector3(-0.9f, 1.2f, 0), "IK", "YZ");
		Joint(root.transform, "FootIK_L", new Vector3(0.3f, 0.1f, 0), "IK", "YZ");
		Joint(root.transform, "FootIK_R", new Vector3(-0.3f, 0.1f, 0), "IK", "YZ");
		// Joint gives every joint a MeshRenderer, so the four IK end joints have theirs switched
		// off afterwards. FindChild is sure to find them because they were just created under this
		// root.
		foreach (string ik in new[] { "HandIK_L", "HandIK_R", "FootIK_L", "FootIK_R" })
			FindChild(root, ik).renderer.enabled = false;
		// IKHandle is an untagged child with a unit box and no JointScript, so searches for the
		// Joint tag never return it.
		GameObject handle = Make("IKHandle", new Vector3(0, 0.5f, 0.5f), "Untagged", root.transform);
		Box(handle, 1);
		Add<IKHandleScript>(handle).handlename = "IKHandle";
		return root;
	}

	static GameObject FindChild(GameObject root, string name)
	{
		// Walks the root and then its descendants depth first, the root's own Transform first, and
		// returns the first object with exactly that name, or null. Inactive and prefab objects
		// are searched too.
		foreach (Transform t in root.GetComponentsInChildren(typeof(Transform)))
			if (t.name == name) return t.gameObject;
		return null;
	}

	static GameObject Prop(string name)
	{
		// A prop is a prefab from the start, so only copies made by Instantiate take part in
		// frames. Layer 8 keeps props apart from joints on layer 9 for raycast masks.
		GameObject prop = Make(name, Vector3.zero, "Prop");
		prop.isPrefab = true;
		prop.layer = 8;
		Box(prop, 1);
		Add<MeshRenderer>(prop);
		PropScript script = Add<PropScript>(prop);
		script.translateMode = script.rotationmode = "XY";
		return prop;
	}

	public static void Build()
	{
		// The camera is the only object tagged MainCamera, so Camera.main resolves to it. At (0,
		// 1, -10) with identity rotation it looks along +z, straight at CamTarget at (0, 1, 0).
		GameObject cam = Make("Main Camera", new Vector3(0, 1, -10), "MainCamera");
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		GUIScript gui = Add<GUIScript>(cam);
		TouchOrbit orbit = Add<TouchOrbit>(cam);
		Make("SelectIndicator", Vector3.zero, "SelectIndicator");
		// The chained assignment makes the GUI and the orbit share one CamTarget object. The side
		// and top targets sit 10 units out, and FrontTarget sits at the camera's own position.
		gui.camtarget = orbit.target = Make("CamTarget", new Vector3(0, 1, 0));
		gui.fronttarget = Make("FrontTarget", new Vector3(0, 1, -10));
		gui.lefttarget = Make("LeftTarget", new Vector3(-10, 1, 0));
		gui.righttarget = Make("RightTarget", new Vector3(10, 1, 0));
		gui.toptarget = Make("TopTarget", new Vector3(0, 10, -1));
		gui.maxframes = 100;
		gui.frametime = 0.04f;
		gui.linewidth = 2;
		orbit.xSpeed = orbit.ySpeed = 10;
		orbit.pinchSpeed = 1;
		orbit.hMoveSpeed = orbit.vMoveSpeed = 0.01f;

		// Cartoon Guy is the one character built live. The seven characters handed to the GUI are
		// prefabs whose charactername is left empty.
		GameObject guy = Character("Cartoon Guy", "Cartoon Guy", false);
		gui.amcharacter = Character("amcharacter", "", true);
		gui.humanfigure = Character("humanfigure", "", true);
		gui.ball_w_legs = Character("ball_w_legs", "", true);
		gui.dragon = Character("dragon", "", true);
		gui.paladin = Character("paladin", "", true);
		gui.artistsmodel = Character("artistsmodel", "", true);
		gui.talkinghead = Character("talkinghead", "", true);
		gui.box_prop = Prop("box_prop");
		gui.ball_prop = Prop("ball_prop");
		gui.sword_prop = Prop("sword_prop");
		gui.gun_prop = Prop("gun_prop");
		gui.chair_prop = Prop("chair_prop");
		gui.ipad3_prop = Prop("ipad3_prop");

		// The pathball is a prefab, but the PathDrawer and Keytick below are not, so both run in
		// the frame loop from the first frame, and tag searches for Keytick find this object.
		gui.pathball = Make("pathball", Vector3.zero, "Pathball");
		gui.pathball.isPrefab = true;
		Box(gui.pathball, 0.2f);
		Add<MeshRenderer>(gui.pathball);
		Add<PathballScript>(gui.pathball).speed = 0.01f;
		gui.pathline = Make("PathDrawer", Vector3.zero);
		Add<LineRenderer>(gui.pathline);
		Add<PathDrawerScript>(gui.pathline);
		gui.keytick = Make("Keytick", Vector3.zero, "Keytick");
		Add<KeytickScript>(gui.keytick).keytime = 0.4f;

		GameObject loading = Make("LoadingText", Vector3.zero);
		Add<GUIText>(loading);
		ObjImportTest importer = Add<ObjImportTest>(Make("ObjImporter", Vector3.zero));
		// This needs defaultMaterial to be non-null after Add, which the placeholder step gives it
		// when it is a public Material field left null.
		importer.defaultMaterial.mainTexture = new Texture2D { name = "defaultTexture" };
		importer.loadingText = loading;

		// The proxy's selector points back at its own object.
		GameObject proxy = Make("Proxy", new Vector3(2, 1, 0));
		Box(proxy, 1);
		Add<ProxySelectScript>(proxy).proxyname = "Head";
		ProxySelector selector = Add<ProxySelector>(proxy);
		selector.proxyobject = proxy;
		selector.horizontalSpeed = selector.verticalSpeed = 1;

		// Head is the Cartoon Guy's joint, so the follower and the label below track the live
		// character, not a prefab.
		GameObject head = FindChild(guy, "Head");
		GameObject looker = Make("Looker", new Vector3(3, 1, 3));
		Add<LookAtScript>(looker).target = gui.camtarget;
		Add<iTweenLookAtScript>(Make("Turner", new Vector3(-3, 1, 3))).target = looker;
		Add<JointFollowTargetScript>(Make("Follower", new Vector3(0, 3, 0))).target = head;
		RotateByAmount tilt = Add<RotateByAmount>(Make("Tilted", Vector3.zero));
		tilt.yrot = 45;
		PathLineScript line = Add<PathLineScript>(Make("PathLine", Vector3.zero));
		line.startbone = Make("StartBone", Vector3.zero);
		line.endbone = Make("EndBone", Vector3.zero);
		line.startbone_target = Make("StartTarget", new Vector3(3, 0, 0));
		line.endbone_target = Make("EndTarget", new Vector3(1, 0, 0));
		GameObject label = Make("JointLabel", Vector3.zero);
		Add<GUIText>(label);
		PathballTextScript text = Add<PathballTextScript>(label);
		text.target = head.transform;
		text.showlabel = true;
		GameObject behind = Make("BehindCheck", Vector3.zero);
		// Turned 180 degrees about y, so its forward axis points along -z, toward the camera.
		behind.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<BehindCheck>(behind);
		Add<LinearKeyTest>(Make("CurveTest", Vector3.zero));
	}
}
