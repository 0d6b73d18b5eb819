/*
 * Runs the touch-animation editor's on-screen interface from one MonoBehaviour. OnGUI draws the
 * side button panel and the timeline, then any overlay panel whose show flag or count is set.
 * Update turns mouse and touch input into timeline scrubbing, timeline key moves and deletes,
 * frame-by-frame playback, and dopesheet rectangle selection and key moves. Nearly all state lives
 * in public fields: GUI buttons set them during OnGUI and Update reads them on later frames. Most
 * joint work finds every object tagged "Joint" and calls its JointScript, so it reaches every
 * character unless the method filters by selectedjoint. Animation is saved to PlayerPrefs as one
 * delimited string and exported as per-joint text lines for Blender or Maya.
 */
using UnityEngine;

using System.IO;
using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Many int fields ending in count work as two-state toggles. A button adds one and wraps back to 0
/// once the value passes 1, so 0 means off and 1 means on, and most readers test for greater than
/// 0.
/// </summary>
[System.Serializable]

public class GUIScript : MonoBehaviour

{
	
	public string guimode="full";
	/// <summary>
	/// 0 shows every side panel stacked in one column (full UI). 1 shows the
	/// Cam/Key/Pose/Props/Audio tabs and only the panel named in panel.
	/// </summary>
	public int guimodecount=0;
	/// <summary>
	/// Side panel shown in minimal UI mode, matched against "Camera", "Key", "Pose", "Props" or
	/// "Audio".
	/// </summary>
	public string panel="Camera";
	/// <summary>
	/// "Normal" or "Playing". Update advances frames only while Playing, and scrubs, moves or
	/// deletes timeline keys only while Normal.
	/// </summary>
	public string playmode;
	
	public Texture halo;
	
	public GUISkin myskin;
	public GUISkin transpskin;
	public GUISkin transpskin_big;
	public GUISkin whiteskin;
	public GUISkin smallfontskin;
	public GUISkin bighsliderskin;
	public GUISkin ipad3bighsliderskin;
	public GUISkin ipad1btn_skin;
	public GUISkin ipad3btn_skin;
	public GUISkin tangentslider_skin;
	public GUISkin amiga_white;
	public GUISkin amig_white_big;
	public GUISkin tutorialfontskin;
	
	/// <summary>
	/// Side-panel button size and vertical step. Start sets them from the screen height, and every
	/// panel advances its running y position by btnoffset per row.
	/// </summary>
	public int btnwidth;
	public int btnheight;
	public int btnoffset;
	/// <summary>
	/// Compared against JointScript.jointname by keying, the halo, the timeline key strip and
	/// tangent code. It is reset to "MainMover" whenever a character is created or loaded.
	/// </summary>
	public string selectedjoint;
	
	public GameObject selecthalo;
	public int showMainMenuCount=0;
	public Texture menu_bg;
	public Texture panel_bg;
	
	//Touch Camera Variables
	
	public int selectOrCameraCount=0;
	/// <summary>
	/// While above 0, OnGUI draws the character picker; picking a character or pressing Cancel sets
	/// it back to 0.
	/// </summary>
	public int characterselectcount=0;
	
	/// <summary>
	/// Toggle shown as "Append to scene". At 0, picking a character first destroys all characters
	/// and props; at 1 the scene is kept and the new character is added.
	/// </summary>
	public int clearOnCharLoad=0;
	
	public bool showtutorial=false;
	public bool showcredits=false;
	
	public int showloadmenucount=0;
	public int showsavemenucount=0;
	
	
	/// <summary>
	/// Toggle for the IK or control joints that ShowControlObjects and HideControlObjects make
	/// visible or hidden.
	/// </summary>
	public int showcontrolobjects=0;
	//Render vars
	public bool rendering=false;
	
	//References for the panel UI elements
	public int transmode=0;
	public Texture translate_btn;
	public Texture rotate_btn;
	public Texture camera_icon;
	public Texture select_icon;
	public Texture checkmark;
	public Texture question_icon;
	public Texture question_icon_off;
	public Texture selecteditem_bg;
	
	
	/// <summary>
	/// "normal", "orbit" or "prop". Set here by the select/camera button and the prop buttons; this
	/// class only writes it.
	/// </summary>
	public string touchmode="normal";
	public GameObject camtarget;
	public GameObject fronttarget;
	public GameObject righttarget;
	public GameObject lefttarget;
	public GameObject toptarget;
	
	public TouchOrbit orbitscript;
	
	//Character select variables	
	public string charactername;
	/// <summary>
	/// Incremented before each new character is named and shared by every character type. For
	/// example, making a Cartoon Character and then a Human Figure gives "Cartoon Character1" and
	/// then "Human Figure2".
	/// </summary>
	public int numbercharacters=0;
	public GameObject amcharacter;
	public GameObject humanfigure;
	public GameObject ball_w_legs;
	public GameObject dragon;
	public GameObject dragon_fk;
	public GameObject paladin;
	public GameObject artistsmodel;
	public GameObject ball;
	public GameObject talkinghead;
	
	public int showObjImportPanelCount=0;
		
	//Prop variables
	
	public GameObject ipad3_prop;
	public GameObject ball_prop;
	public GameObject box_prop;
	public GameObject sword_prop;
	public GameObject gun_prop;
	public GameObject chair_prop;
	
	/// <summary>
	/// Toggle between manipulating props (touchmode "prop") and the character (touchmode "normal").
	/// </summary>
	public int prop_touchmodecount=0;
	public int showaddproppanel_count=0;
	public int showparentproppanel_count=0;
	
	/// <summary>
	/// "trans", "rot" or "scale", chosen by the three small buttons beside the Props panel while in
	/// prop mode.
	/// </summary>
	public string prop_manipulatemode="trans";
	
	//MISC variables
	
	public int silhouettecount=0;
	
	
	//EXPORT VARIABLES
	public bool showexport=false;
	public string exportstring;
	/// <summary>
	/// Text shown in the export dialog, rebuilt by ExportAnimation each time export is opened or a
	/// character is chosen there.
	/// </summary>
	public string finalstring;
	public string exportplatform;
	public string exportPanelMode="normal";
	
	/// <summary>
	/// Copied from the selected joint's proxyselector by GetProxyObjectInfo. While above 0, the
	/// translate/rotate button also switches selectedjoint between the joint's own name and its
	/// proxy object's name.
	/// </summary>
	public int selectproxycount=0;
	public string proxyobjectname;
	public string lastproxyobjectname;
	
	//MISC TEXTURES
	
	public Texture characterpicker;
	public Texture dragonpicker;
	public Texture ballwlegspicker;
	public Texture talkingheadpicker;
	
	
	public Texture pin;
	public Texture pin_on;
	public float sliderwidth;
	
	//Keyframing variables
	public string keyframeTouchmode;
	/// <summary>
	/// Toggle for the full-screen quick-select overlay of character and joint buttons.
	/// </summary>
	public int showQuickSelectViewCount=0;
	
	
	//Synoptic view mode
	public string synpoticMode;
	
	//TIMELINE AND KEYFRAME VARIABLES
	
	public int tutorialpage=1;
	
	public Texture tutorial_bg;
	public Texture tutorial_screen1;
	public Texture tutorial_screen2;
	public Texture tutorial_screen3;
	public Texture tutorial_screen4;
	public Texture tutorial_screen5;
	
	/// <summary>
	/// "normal" scrubs the timeline, "move" drags one key column to another frame, and "delete"
	/// removes the key column under a tap.
	/// </summary>
	public string timelinemode="normal";
	
	/// <summary>
	/// Current frame. playtime is kept equal to frame times frametime by every setter in this
	/// class.
	/// </summary>
	public int frame;
	public int maxframes;
	public int startframe;
	/// <summary>
	/// Seconds per frame, used to convert between key times and frame numbers in both directions.
	/// </summary>
	public float frametime;
	public float playtime;
	/// <summary>
	/// Pixel width of one frame cell on the timeline strip. It is recomputed on every
	/// DrawTimeslider call from the screen width and the visible frame range.
	/// </summary>
	public int ticksize;
	public int playcount=0;
	
	public Texture play_btn;
	public Texture pause_btn;
	public Texture framepic;
	public Texture keyframepic;
	public Texture selectedkeypic;
	public Texture keyframehilightedpic;
	public Texture blackkeypic;
	public Texture pointer;
	
	/// <summary>
	/// Left edge in pixels of the timeline pointer, equal to (frame-startframe)*ticksize.
	/// </summary>
	public int pointerx;
	
	/// <summary>
	/// Frame under the finger when a timeline move starts (press). The end frame is taken on
	/// release, and both become times for JointScript.MoveKey.
	/// </summary>
	public int timeline_movestartframe;
	public int timeline_moveendframe;
	
	public int timeline_deleteframe;
	
	public Texture timeline_move_btn;
	public Texture timeline_move_btn_on;
	public int timeline_move_count=0;
	
	public Texture timeline_delete_btn;
	public Texture timeline_delete_btn_on;
	public int timeline_delete_count=0;
	
	public bool autokey=false;
	
	public int showcalculatorcount=0;
	public string framecalculatorMode;
	
	public int selGridInt=0;
	public int calculatorframecount=0;
	
	/// <summary>
	/// Digits entered on the calculator, oldest first. The calculator rebuilds
	/// calculatorFinalNumber from them on every draw.
	/// </summary>
	public Array numbers=new Array();
	public int calculatorFinalNumber=0;
	
	public int showdopesheet=0;
	public Texture dopesheet_bg;
	public string dopesheetTouchmode="select";
	public Texture whitepic;
	
	/// <summary>
	/// Horizontal dopesheet scroll in pixels. It is subtracted from every cell's x when drawing and
	/// added back to the selection rectangle.
	/// </summary>
	public float dopesheet_offx=0;
	/// <summary>
	/// Thickness in pixels of the four strips that outline the dopesheet selection rectangle.
	/// </summary>
	public float linewidth;
	
	/// <summary>
	/// While above 0, touches above the bottom of the screen draw a selection rectangle; lifting
	/// the finger selects keys and clears it.
	/// </summary>
	public int selectrectcount=0;
	public bool selectrectstarted=false;
	public float selectrect_x;
	public float selectrect_y;
	public float selectrect_width;
	public float selectrect_height;
	/// <summary>
	/// Selection rectangle in unscrolled dopesheet pixel coordinates, hit-tested by
	/// SetSelectedKeys.
	/// </summary>
	public Rect dopesheetselectrect;
	
	/// <summary>
	/// Times passed to JointScript.MoveKey by EndMoveKey.
	/// </summary>
	public float movekeyStartTime;
	public float dopesheetMoveOffsetEnd;
	public float movekeyEndTime;
	/// <summary>
	/// Whole frames the current dopesheet drag has moved, counted in 40-pixel columns. It drives
	/// the preview and the final move.
	/// </summary>
	public int dopesheetMoveOffsetFrames;
	public int dopesheetMoveCount=0;
	public float dopesheetMoveOffsetStart;
	
	public string selbtn="....";
	
	public int showedittangents=0;
	
	
	public float intangent;
	public float outtangent;
	
	public GameObject pathball;
	public GameObject pathline;
	public GameObject keytick;
	
	public AudioClip clicksound;
	public AudioClip setkeysound;
	
	public AudioClip theaudio;
	
	public string audiourl;
	public float audiotime;
	public int playaudiocount=0;
	
	public bool showLoadAudioPanel=false;
	
	//Variables for Dopesheet Preview
	public float scrollPos;
	public float oldscrollpos;

	/// <summary>
	/// Number of Update calls left in which the scrub audio keeps playing from the current
	/// playtime.
	/// </summary>
	public float audioscrubslice;
	
	
	/// <summary>
	/// Last frame that triggered a scrub sound, so holding the finger on one frame does not restart
	/// the audio slice.
	/// </summary>
	public int oldframe;
	
	//First run check
	public string firstrun;

	/// <summary>
	/// Sets the starting state for the editor. It picks button sizes for large or small screens,
	/// finds the selection halo and moves it to MainMover, and reads the first-run flag.
	/// </summary>
	public virtual void Start(){
			
		audio.clip=theaudio;
		synpoticMode="normal";
	
	//Demo for how to enumerate all joints on a characters
		charactername="Cartoon Guy";
		// The scene must already hold a Character-tagged object whose CharacterScript name is
		// exactly this string, because the lookup returns null on a miss.
		GameObject theobj=GetSelectedCharacterObject(charactername);
		// GetComponentsInChildren walks the whole hierarchy, so only Transforms that carry a
		// JointScript are logged.
		Component[] joints = theobj.GetComponentsInChildren(typeof(Transform));
		foreach (Transform t in joints)
		{ 
			JointScript myjoint=(JointScript)t.GetComponent("JointScript");
			if (myjoint) Debug.Log(myjoint.jointname);
		}
	//END DEMO
		
		
		//initialize variables
		playmode="Normal";
		playcount=0;
		playtime=0;
		selectedjoint="MainMover";
		transmode=0;
		touchmode="normal";
		
		//initialize variables for calculator
		showcalculatorcount=0;
		framecalculatorMode="setframe";
		
		// The halo must be placed before any joint is selected, because MoveSelectHaloToJoint
		// moves it to the joint named by selectedjoint.
		selecthalo=GameObject.FindWithTag("SelectIndicator");
		MoveSelectHaloToJoint();
		showexport=false;
		exportplatform="Blender";
		selectOrCameraCount=0;
		
		// Screen heights over 1024 pixels count as large screens here and in every draw method,
		// which switch to bigger skins and spacing.
		if (Screen.height>1024)
		{
			btnwidth=240;
			btnheight=60;
			btnoffset=70;
		}
		else
		{
			btnwidth=140;
			btnheight=20;
			btnoffset=30;
		}
		
		orbitscript=(TouchOrbit)GetComponent("TouchOrbit");
	
		// Defaults to "yes" when the key was never written, so the intro panel shows until its
		// Done button stores "no".
		firstrun=PlayerPrefs.GetString("Firstrun","yes");
	}

	/// <summary>
	/// Draws nothing at all while rendering is true. Otherwise each call paints in order, and later
	/// calls appear on top, so the modal panels drawn near the end overlay the side panel and
	/// timeline.
	/// </summary>
	public virtual void OnGUI()

	{
	if (!rendering)
	{
		// The dopesheet replaces the side panel, timeline, quick select, calculator and main menu.
		// The export, picker, tutorial, credits, load/save, prop and audio panels can still draw
		// over it.
		if (showdopesheet==0) //Not using Dopesheet
		{
			GUI.skin=myskin;
			
			DrawUIElements();	
			DrawMainButtons();
			DrawTimeslider();
			
			// Large screens get their own calculator layout with bigger buttons and a different
			// OK/Cancel position.
			if (showQuickSelectViewCount==1) DrawQuickSelect();
			if (showcalculatorcount>0)
			{
				if (Screen.height>1024) ShowCalculatorIpad3();
				else ShowCalculator();
			}
			if (showMainMenuCount==1) DrawMainMenu();
		}
		if (showdopesheet==1) DrawDopesheet();
		
		if (showexport) ShowExportDialog();
		if (characterselectcount>0) DrawCharacterSelectionScreen();
		if (showtutorial) ShowTutorials();
		if (showcredits) DrawCredits();
		if (showloadmenucount==1) DrawLoadMenu();
		if (showsavemenucount==1) DrawSaveMenu();
		if (showaddproppanel_count>0) DrawAddPropPanel();
		if (showparentproppanel_count>0) DrawParentPropPanel();
		if (showLoadAudioPanel) LoadAudioFromURLPanel();
		
		// Drawn last so the first-run welcome sits above every other panel.
		if (firstrun=="yes") ShowIntro();
		
		
	}
	
		
	}
	
	/// <summary>
	/// Handles per-frame input and playback. Timeline gestures are read from the mouse, which on
	/// touch devices follows the first finger. Dopesheet gestures are read from Input.touches.
	/// </summary>
	public virtual void Update()
	
	{
		//silhouette code
		if (silhouettecount==0) camera.backgroundColor=Color.grey;
		else camera.backgroundColor=Color.white;
		
		//Audio scrubbing
		if (playaudiocount>0 && playmode=="Normal")
		{
		// Each call seeks the clip to playtime and, while slices remain, calls Play again from
		// there. A scrub sets 5, so the sound plays during the Update calls that see 5, 4, 3, 2
		// and 1 and stops in the call that drops the count to 0.
		audio.time=playtime;
		if (audioscrubslice>0)   audio.Play();
		audioscrubslice-=1.0f;
		if (audioscrubslice<=0)
		{
			audioscrubslice=0.0f;
			audio.Stop();
		}
		}
		
		
		//Timeslider code
	
		if (Input.GetMouseButton(0))
		{
			// Mouse y counts from the bottom, so y<60 is the bottom strip where the 40-pixel-tall
			// timeline is drawn. For example, with ticksize 10 and startframe 20, x=157 gives
			// floor(15.7)=15, so frame 35 and pointerx 150.
			if (Input.mousePosition.y<60 && playmode=="Normal" && timelinemode=="normal")
			{
				frame=(int)Mathf.Floor(Input.mousePosition.x/ticksize);
				frame=frame+startframe;
				playtime=frame*frametime;
				pointerx=(frame-startframe)*ticksize;
				GameObject[] joints=null;
				joints=GameObject.FindGameObjectsWithTag("Joint");
				foreach(GameObject gobj in joints)
					{
						JointScript myjointscript=(JointScript)gobj.GetComponent("JointScript");
						// Every joint in the scene is posed at the scrubbed time, not only the
						// selected character's joints.
						myjointscript.UpdateForScrubbing(frame*frametime);
					}
					// The audio slice restarts only when the finger crosses into a new frame, so
					// holding still lets the sound run out.
					if (playaudiocount>0 && oldframe!=frame) 
					{
						audioscrubslice=5;
						oldframe=frame;
					}
			}
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			// Delete mode acts once per press, not while dragging. It removes the key at that
			// frame's time from every joint.
			if (Input.mousePosition.y<60 && playmode=="Normal" && timelinemode=="delete")
			{
				// As in the scrub above, the pixel column counts from startframe.
				float dframe=Mathf.Floor(Input.mousePosition.x/ticksize)+startframe;
				float dtime=dframe*frametime;
				GameObject[] joints=null;
				joints=GameObject.FindGameObjectsWithTag("Joint");
				foreach(GameObject gobj in joints)
				{
					JointScript mjscript=(JointScript)gobj.GetComponent("JointScript");
					mjscript.DeleteKey(dtime);
				}
			}
			
			// A move is split across press and release: the press stores the source frame, and the
			// release below stores the target and moves the keys.
			if (Input.mousePosition.y<60 && playmode=="Normal" && timelinemode=="move")
			{
					timeline_movestartframe=(int)Mathf.Floor(Input.mousePosition.x/ticksize)+startframe;
			}
			
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			if (Input.mousePosition.y<60 && playmode=="Normal" && timelinemode=="move")
			{
					timeline_moveendframe=(int)Mathf.Floor(Input.mousePosition.x/ticksize)+startframe;
					// Frames become times here because JointScript.MoveKey takes times. For
					// example, start 4 and end 9 with frametime 0.5 move the key at 2.0 to 4.5.
					float startt=timeline_movestartframe*frametime;
					float endt=timeline_moveendframe*frametime;
					
					GameObject[] joints=null;
					joints=GameObject.FindGameObjectsWithTag("Joint");
					
					foreach(GameObject gobj in joints)
					{
						JointScript mjscript=(JointScript)gobj.GetComponent("JointScript");
						mjscript.MoveKey(startt,endt);
					}
					
			}
			
		}
		
			
		// Playback advances one frame per Update call, not by elapsed time. Rounding snaps
		// playtime back to the frame grid each step; for example, frametime 0.5 and playtime 3.0
		// give frame 7 and playtime 3.5.
		if (playmode=="Playing")
		{
			frame=(int)Mathf.Round(playtime/frametime)+1;
			playtime=frame*frametime;
			
			// Past maxframes playback loops to startframe. A render in progress ends at this first
			// wrap, which also resets frame and playtime to 0.
			if (frame > maxframes) 
			{
				frame=startframe;
				playtime=startframe*frametime;
				if (rendering) StopRender();
			}
			GameObject[] joints=null;
			joints=GameObject.FindGameObjectsWithTag("Joint");
			foreach(GameObject gobj in joints)
				{
					JointScript myjointscript=(JointScript)gobj.GetComponent("JointScript");
					myjointscript.Animate(playtime);
				}
		
		}
		
		
		//Get the touches
		foreach(Touch t in Input.touches)
		{
		// Every check in this loop runs once per active touch and tests touch 0 through
		// Input.GetTouch, while positions are taken from the loop's own touch t. Here, a
		// three-finger touch whose first finger ends flips transmode between 0 (translate) and 1
		// (rotate).
		if (Input.touchCount == 3)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				transmode+=1;
				if (transmode>1) transmode=0;
			}
		}
		
		// Gestures in the bottom 230 pixels, where the dopesheet buttons and scrollbar are drawn,
		// are not turned into selection or move drags.
		if (Input.mousePosition.y > 230)
		{
			
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch(0).phase==TouchPhase.Began)
				{
					if (selectrectcount>0)
					{
						// Touch y counts from the bottom and GUI y from the top, so it is flipped
						// to match the rectangles OnGUI draws.
						Vector2 temppos=new Vector2(t.position.x,Screen.height-t.position.y);
						selectrect_x=temppos.x;
						selectrect_y=temppos.y;
						
					}
				}
			}
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch(0).phase==TouchPhase.Moved)
				{
					if (selectrectcount>0)
					{
						Vector2 temppos=new Vector2(t.position.x,Screen.height-t.position.y);
						// Width and height go negative when dragging left or up. DrawSelectRect
						// normalizes only the horizontal side.
						selectrect_width=temppos.x-selectrect_x;
						selectrect_height=temppos.y-selectrect_y;
					}
				}
			}	
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch(0).phase==TouchPhase.Ended)
				{
					if (selectrectcount>0)
					{
						// Lifting the finger commits the selection and disarms the Select tool, so
						// each new rectangle needs the Select button again.
						SetSelectedKeys();
						selectrectcount=0;
					}
				}
			}	
			
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch(0).phase==TouchPhase.Began)
				{
					if (dopesheetMoveCount>0)
					{
						Vector2 temppos=new Vector2(t.position.x,Screen.height-t.position.y);
						dopesheetMoveOffsetStart=temppos.x;
						Debug.Log("DOPESHEET MOVE STARTED AT "+temppos.x);
					}
				}
			}
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch(0).phase==TouchPhase.Moved)
				{
					if (dopesheetMoveCount>0)
					{
						Vector2 temppos=new Vector2(t.position.x,Screen.height-t.position.y);
						dopesheetMoveOffsetEnd=temppos.x;
						
						// 40 pixels matches the dopesheet's column spacing. For example, a drag
						// from x=130 to x=215 gives floor(3.25)=3 and floor(5.375)=5, so the keys
						// move 2 frames.
						float tickSize=40.0f;
						float tick1=Mathf.Floor(dopesheetMoveOffsetStart/tickSize);
						float tick2=Mathf.Floor(dopesheetMoveOffsetEnd/tickSize);
						dopesheetMoveOffsetFrames=(int)tick2-(int)tick1;
					}
				}
			}	
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch(0).phase==TouchPhase.Ended)
				{
					if (dopesheetMoveCount>0)
					{
						Vector2 temppos=new Vector2(t.position.x,Screen.height-t.position.y);
						dopesheetMoveOffsetEnd=temppos.x;
						// Applies the offset last computed during Moved, then clears every joint's
						// selection and disarms Move, so the next drag needs the Move button
						// again.
						DopesheetMoveKeys();
						ResetSelectedKeys();
						dopesheetMoveCount=0;
					}
				}
			}
			
		}

		
		} //foreach
		
	}
	
	
	/// <summary>
	/// Shows the selected joint's name in a bar centred at the top of the screen.
	/// </summary>
	public virtual void DrawUIElements()
	{
		
		GUI.DrawTexture(new Rect(Screen.width/2-110,5,300,30),selecteditem_bg);
		GUI.Label (new Rect(Screen.width/2-100,10,300,20),"Selected Object= "+selectedjoint);
	
	}
	
	
	/// <summary>
	/// Lays out the left-hand panel top to bottom with a running buttonpos that grows by btnoffset
	/// per row. It then places the control-object toggle, the translate/rotate button and the
	/// select/camera button in the lower right corner.
	/// </summary>
	public virtual void DrawMainButtons()
	
	
	{
		GUISkin buttonskin=null;
		if (Screen.height>1024) buttonskin=ipad3btn_skin;
		else buttonskin=ipad1btn_skin;
		
			
		GUI.skin=buttonskin; //IPAD
		
		string minmaxlabel=null;
		if (guimodecount==0) minmaxlabel="Min. UI";
		else minmaxlabel="Max. UI";
		// Sits just right of the panel background (panel width btnwidth+10, button at
		// btnwidth+20), so the panel texture drawn next does not cover it.
		if (GUI.Button(new Rect(btnwidth+20,0,80,34),minmaxlabel))
			{
				guimodecount+=1;
				if (guimodecount>1) guimodecount=0;
			}
		
		GUI.DrawTexture(new Rect(0,0,btnwidth+10,Screen.height),panel_bg);		
		int buttonpos=10;
		if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Main Menu"))
			showMainMenuCount=1;
		buttonpos+=btnoffset;
		// The tab row uses square buttons of 32 or 64 pixels and takes two rows, each advancing
		// buttonpos like any other row.
		if (guimodecount>0)
		{
			float buttonwidth=32;
			if (Screen.height>1024) buttonwidth=64;
			
			if (GUI.Button(new Rect(5,buttonpos,buttonwidth,buttonwidth),"Cam"))
				panel="Camera";
			if (GUI.Button(new Rect(buttonwidth+20,buttonpos,buttonwidth,buttonwidth),"Key"))
				panel="Key";
			if (GUI.Button(new Rect(buttonwidth*2+40,buttonpos,buttonwidth,buttonwidth),"Pose"))
				panel="Pose";
			
			
			buttonpos+=btnoffset;
			if (GUI.Button(new Rect(5,buttonpos,buttonwidth,buttonwidth),"Props"))
				panel="Props";
			if (GUI.Button(new Rect(buttonwidth+20,buttonpos,buttonwidth,buttonwidth),"Audio"))
				panel="Audio";
			
			buttonpos+=btnoffset;
		}
		
		// In full mode (guimodecount 0) every panel shows, stacked. In minimal mode a panel shows
		// only when panel names it, so its buttons start right under the tabs.
		bool showPanel=true;
		if (guimodecount>0) showPanel=false;
		if (guimodecount>0 && panel=="Camera") showPanel=true;
		if (showPanel) //PANEL CAMERA
			{
				GUI.Label(new Rect(10,buttonpos,btnwidth,btnheight),"Camera");
		
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Top"))
				{
					// Each view button turns off TouchOrbit's control, moves this camera to a
					// preset target object and aims it at camtarget.
					orbitscript.controlled=false;
					transform.position=toptarget.transform.position;
					transform.LookAt(camtarget.transform);
				}
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Front"))
				{
					orbitscript.controlled=false;
					transform.position=fronttarget.transform.position;
					transform.LookAt(camtarget.transform);
				}
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Left"))
				{
					orbitscript.controlled=false;
					transform.position=lefttarget.transform.position;
					transform.LookAt(camtarget.transform);
				}
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Right"))
				{
					orbitscript.controlled=false;
					transform.position=righttarget.transform.position;
					transform.LookAt(camtarget.transform);
				}
				buttonpos+=btnoffset;
				
				
			} //end panel camera
			
			
			//PANEL KEY
			showPanel=true;
			if (guimodecount>0) showPanel=false;
			if (guimodecount>0 && panel=="Key") showPanel=true;
			
			if (showPanel)
			{
				
				{
				
				GUI.Label(new Rect(10,buttonpos,btnwidth,btnheight),"Keyframing");

				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Key Selected"))
					KeySelected();
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Key All"))
					KeyAll();
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Linear"))
					SetLinear();
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Delete Selected"))
					DeleteSelectedKeys();
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Delete All"))
					DeleteAllKeys();
				
				
				buttonpos+=btnoffset;
				// The first press (count 1) builds path balls. The second press (count 2) builds
				// them again and then clears every ball, tick and line; Destroy takes effect at
				// the end of the frame, so nothing stays visible and the count is back at 0.
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Edit Path"))
				{
					showedittangents+=1;
					if (showedittangents!=0) DrawPath();
					if (showedittangents>1) 
						{
							showedittangents=0;
							DestroyPathballs();
							DestroyKeyticks();
							DestroyPathlines();
						}
				}
				
				buttonpos+=btnoffset;
				
				}
				
			}
			
			
			
			//PANEL POSE
			showPanel=true;
			if (guimodecount>0) showPanel=false;
			if (guimodecount>0 && panel=="Pose") showPanel=true;
			
			if (showPanel)
			{
				
				{
				GUI.Label(new Rect(10,buttonpos,btnwidth,btnheight),"Poses");

				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Copy Pose"))
					CopyPose();
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Paste Pose"))
					PastePose();
				
				buttonpos+=btnoffset;
				
				}
				
			}
			
			//PANEL PROPS
			if (guimodecount>0) showPanel=false;
			if (guimodecount>0 && panel=="Props") showPanel=true;
			
			if (showPanel)
			{
				
				GUI.Label(new Rect(10,buttonpos,btnwidth,btnheight),"Props");

				buttonpos+=btnoffset;
				int savedbuttonpos=buttonpos;
				// The Trans./Rot./Scl. column sits beside the panel and is drawn only while
				// touchmode is "prop", using its own y position so the panel rows are not pushed
				// down.
				if (touchmode=="prop")
				{
				if (GUI.Button(new Rect(btnwidth+20,savedbuttonpos,btnheight+15,btnheight),"Trans."))
					prop_manipulatemode="trans";
				savedbuttonpos+=btnoffset;
				if (GUI.Button(new Rect(btnwidth+20,savedbuttonpos,btnheight+15,btnheight),"Rot."))
					prop_manipulatemode="rot";
				savedbuttonpos+=btnoffset;
				if (GUI.Button(new Rect(btnwidth+20,savedbuttonpos,btnheight+15,btnheight),"Scl."))
					prop_manipulatemode="scale";
				}
				string manipulatebuttonlabel="Manipulate Props";
				if (prop_touchmodecount>0)  manipulatebuttonlabel="Manipulate Char.";
				// The label names what a press switches to. Leaving prop mode also returns
				// touchmode to "normal".
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),manipulatebuttonlabel))
				{	
					prop_touchmodecount+=1;
					if (prop_touchmodecount>1) 
					{
						prop_touchmodecount=0;
						touchmode="normal";
					}
					else
					{
						touchmode="prop";
					}
				}
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Add Prop"))
					showaddproppanel_count=1;
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Delete Prop"))
					DeleteProp();
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Parent"))
					showparentproppanel_count=1;
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Unparent"))
					UnparentProp();
				buttonpos+=btnoffset;
				
			}
			
			//PANEL AUDIO
			if (guimodecount>0) showPanel=false;
			if (guimodecount>0 && panel=="Audio") showPanel=true;
			
			if (showPanel)
			{
				
				GUI.Label(new Rect(10,buttonpos,btnwidth,btnheight),"Audio");	
				
				buttonpos+=btnoffset;
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Audio from URL"))
					showLoadAudioPanel=true;
				
				buttonpos+=btnoffset;
				// The label shows the current state. While on, Update plays a short slice of audio
				// at each new scrubbed frame, and Play starts the clip looping.
				string playbuttonlabel="Scrub Audio Off";
				if (playaudiocount>0) playbuttonlabel="Scrub Audio On";
				if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),playbuttonlabel))
				{
				playaudiocount+=1;
				if (playaudiocount>1) playaudiocount=0;
				}
				buttonpos+=btnoffset;
				
			}
			
						
			GUI.Label(new Rect(10,buttonpos,btnwidth,btnheight),"Utilities");	
			buttonpos+=btnoffset;
			if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Quick Select"))
			{
				// Quick Select, UNDO, Silhouette and Dopesheet appear in both UI modes because
				// they sit outside every panel check.
				showQuickSelectViewCount+=1;
				if (showQuickSelectViewCount>1) showQuickSelectViewCount=0;
			}
			
			buttonpos+=btnoffset;
			if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"UNDO"))
				UndoPose();	
			
			buttonpos+=btnoffset;
			if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Silhouette"))
			{
				silhouettecount+=1;
				if (silhouettecount>1) silhouettecount=0;
			}
			
			buttonpos+=btnoffset;
			if (GUI.Button(new Rect(0,buttonpos,btnwidth,btnheight),"Dopesheet"))
				showdopesheet=1;
			
			
			
			//CONTROL SHAPES
			GUI.Label(new Rect(Screen.width-200,Screen.height-230,200,30),"Show Control Objects");
			// A press adds one: at 1 the control joints' renderers are shown, and past 1 the count
			// wraps to 0 and they are hidden.
			if (GUI.Button(new Rect(Screen.width-250,Screen.height-230,40,40),""))
				{
				showcontrolobjects+=1;
					if (showcontrolobjects==1) 
						ShowControlObjects();
					if (showcontrolobjects>1)
					{
						showcontrolobjects=0;
						HideControlObjects();
					}
				}
			
			if (showcontrolobjects>0) GUI.DrawTexture(new Rect(Screen.width-240,Screen.height-235,40,40),checkmark);
				
			
			//TRANSLATE OR ROTATE
			
			GUI.skin=transpskin;
			// transmode 0 shows the translate icon and 1 the rotate icon. When the selected joint
			// has a proxy, translate selects the joint itself by its stored name and rotate
			// selects the proxy object.
			Texture tempbtnpic=null;
			if (transmode==0) 
			{
				tempbtnpic=translate_btn;
				if (selectproxycount>0) selectedjoint=lastproxyobjectname;
			}
			if (transmode==1) //Rotate
			{
				tempbtnpic=rotate_btn;
				if (selectproxycount>0) selectedjoint=proxyobjectname;
			}
			
			float button_dimension=60;
			if (Screen.height>1024) button_dimension=80;
			
			if (GUI.Button(new Rect(Screen.width-(button_dimension+10),Screen.height-(button_dimension+80),button_dimension,button_dimension),tempbtnpic))
				{
					transmode+=1;
					if (transmode>1) transmode=0;
				}
			
			
			Texture cameratexture=null;
			if (selectOrCameraCount==0) cameratexture=select_icon;
			if (selectOrCameraCount==1) cameratexture=camera_icon;
			
			// 0 shows the select icon and means touchmode "normal", 1 shows the camera icon and
			// means "orbit"; a press flips both.
			if (GUI.Button(new Rect(Screen.width-(button_dimension+(button_dimension+20)),Screen.height-(button_dimension+80),button_dimension,button_dimension),cameratexture))
				{
					selectOrCameraCount+=1;
					if (selectOrCameraCount>1) selectOrCameraCount=0;
					if (selectOrCameraCount==0) touchmode="normal";
					if (selectOrCameraCount==1) touchmode="orbit";
				}
			
			
	}
	
	
	
	/// <summary>
	/// Rebuilds the path display: existing balls and ticks are cleared before DrawPath adds a ball
	/// for each translation key after the first.
	/// </summary>
	public virtual void DrawEditPathUI()
	{
		
			DestroyPathballs();
			DestroyKeyticks();
			DrawPath();
			
		
	}
	
	/// <summary>
	/// Full-screen picker with two modes. "character" lists every character, and picking one makes
	/// it current. "normal" lists the current character's joints, and picking one selects it and
	/// closes the overlay.
	/// </summary>
	public virtual void DrawQuickSelect()
	{
		GUI.skin=myskin;
		
		float temp_x=128;
		float temp_y=50;
		
		float xpos=250;
		float ypos=150;
		
		if (Screen.height>1024) 
		{
			GUI.skin=ipad3btn_skin;
			temp_x=200;
			temp_y=80;
		}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel_bg);
		
		if (GUI.Button(new Rect(Screen.width/2-100,20,200,36),"Choose Character")) synpoticMode="character";
		
		if (synpoticMode=="character")
		{
		GameObject[] chars=null;
		chars=GameObject.FindGameObjectsWithTag("Character");
		foreach(GameObject cobj in chars)
		{
		CharacterScript cscript=(CharacterScript)cobj.GetComponent("CharacterScript");
		if (GUI.Button(new Rect(xpos,ypos,128,32),cscript.charactername))
		{
			GetCharacterNamed(cscript.charactername);
			synpoticMode="normal";
		}
		// Buttons flow left to right 148 pixels apart (220 on large screens) and wrap to a new row
		// 50 (80) pixels lower once x passes 300 pixels from the right edge.
		xpos=xpos+temp_x+20;
		if (xpos>Screen.width-300) 
			{
				xpos=10;
				ypos+=temp_y;
			}
		}
		}
	
		if (synpoticMode=="normal")
		{
		xpos=250;
		ypos=150;
		
		// charactername must match a character in the scene, or the lookup returns null and the
		// joint list cannot be built.
		GameObject newobj=GetSelectedCharacterObject(charactername);
		Component[] joints = newobj.GetComponentsInChildren(typeof(Transform));
		foreach (Transform t in joints)
	
		{ 
			JointScript myjoint=(JointScript)t.GetComponent("JointScript");
			if (myjoint)
			{
			if (GUI.Button(new Rect(xpos,ypos,128,32),myjoint.jointname))
			{
				selectedjoint=myjoint.jointname;
				showQuickSelectViewCount=0;

			}
			xpos=xpos+temp_x+20;
			if (xpos>Screen.width-300) 
				{
					xpos=40;
					ypos+=temp_y;
				}
			}
			
		}
		}
		if (GUI.Button(new Rect(Screen.width/2-64,Screen.height-400,128,60),"Cancel")) showQuickSelectViewCount=0;
	}
	
	/// <summary>
	/// Centred menu. Each entry either opens another panel and closes this one, or acts directly;
	/// Export, Save, Tutorial and Credits leave the menu flag as it is.
	/// </summary>
	public virtual void DrawMainMenu()
	{
		
		GUISkin buttonskin=null;
		
		float offset_y=0.0f, stepsize=0.0f;
		if (Screen.height>1024)
		{
			offset_y=70;
			stepsize=60;
			buttonskin=ipad3btn_skin;
		}
		else
		{
			offset_y=40;
			stepsize=30;
			buttonskin=ipad1btn_skin;
		}
		GUI.skin=buttonskin;
		
		if (Screen.height>1024) GUI.DrawTexture(new Rect(Screen.width/2-180,Screen.height/2-300,370,700),panel_bg);
		else GUI.DrawTexture(new Rect(Screen.width/2-150,Screen.height/2-250,370,520),panel_bg);
		
	
		float ystart=0.0f;
		if (Screen.height>1024) ystart=Screen.height/2-300;
		else ystart=Screen.height/2-240;
			
		GUI.Label(new Rect(Screen.width/2-20,ystart,200,30),"MAIN MENU");
		ystart+=offset_y;
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,25),"Export Animation"))
		{
			// The export text is rebuilt from the current charactername and platform before the
			// dialog opens.
			exportstring=string.Empty;
			finalstring=string.Empty;
			finalstring=ExportAnimation();
			showexport=true;
		}
		ystart+=offset_y;
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,stepsize),"New"))
		{
			characterselectcount=1;
			showMainMenuCount=0;
		}
		ystart+=offset_y;
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,stepsize),"Load"))
		{
			showloadmenucount=1;
			showMainMenuCount=0;
		}
		ystart+=offset_y;	
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,stepsize),"Save"))
		{
			// There is a single save slot: the whole scene's keys go under one PlayerPrefs key,
			// replacing any earlier save.
			string animdata=SaveAnimationData();
			PlayerPrefs.SetString("Animdata",animdata);
		}
		ystart+=offset_y;
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,stepsize),"Tutorial"))
			showtutorial=true;
		
		
		
		ystart+=offset_y;
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,stepsize),"Credits"))
			showcredits=true;
		
		ystart+=offset_y;
		if (GUI.Button(new Rect(Screen.width/2-50,ystart,150,stepsize),"Exit"))
			showMainMenuCount=0;
	}
	
	/// <summary>
	/// Every character button runs the same steps. It optionally clears the scene, spawns the
	/// prefab at a fixed position and rotation, gives it a numbered name, pushes that name into its
	/// CharacterScript, selects MainMover and closes the picker.
	/// </summary>
	public virtual void DrawCharacterSelectionScreen()

	{
		
		GUI.skin=myskin;	
		if (Screen.height>1024) GUI.skin=ipad3btn_skin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel_bg);
		
	
		GUI.Label(new Rect(Screen.width/2-60,Screen.height/2-400,350,64),"Choose a character to animate");
		
		float xstart=-200;
		GameObject newobj=null;
		Quaternion ROT;
		
		
		if (GUI.Button(new Rect(Screen.width-300,Screen.height/2-300,64,64),""))
		{
			// A press flips the append flag; a checkmark over the box shows it is on.
			clearOnCharLoad+=1;
			if (clearOnCharLoad>1) clearOnCharLoad=0;
		}
		GUI.Label(new Rect(Screen.width-200,Screen.height/2-300,350,64),"Append to scene");
		if (clearOnCharLoad>0) GUI.DrawTexture(new Rect(Screen.width-300,Screen.height/2-320,64,64),checkmark);
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2-140,btnwidth,btnheight),"Cartoon Char."))
		{
			// ClearScene uses Destroy, which removes objects at the end of the frame, so the old
			// character still exists while this click is handled.
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
			newobj=(GameObject)GameObject.Instantiate(amcharacter,new Vector3(0, 0.606472f, 0),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Cartoon Character"+numbercharacters;
				
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				// The stored name is the plain numbered one, while RenameCharacter receives it
				// with a leading underscore.
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}	
		xstart+=btnwidth+25;
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2-140,btnwidth,btnheight),"Human Figure"))
		{
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
			newobj=(GameObject)GameObject.Instantiate(humanfigure,new Vector3(0, 0.4928474f, 0),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Human Figure"+numbercharacters;
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}
		xstart+=btnwidth+25;
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2-140,btnwidth,btnheight),"Ball w Legs"))
		{
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
			newobj=(GameObject)GameObject.Instantiate(ball_w_legs,new Vector3(0, 0.606472f, 0),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Ball with Legs"+numbercharacters;
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}
		
		// Resetting xstart to -200 starts a new row of three buttons 80 pixels lower.
		xstart=-200;
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2-60,btnwidth,btnheight),"Dragon"))
		{
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
		
			newobj=(GameObject)GameObject.Instantiate(dragon,new Vector3(-0.1452068f, 0.6377649f, 3.866337f),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Dragon"+numbercharacters;
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}	
		xstart+=btnwidth+25;	
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2-60,btnwidth,btnheight),"Artist's Model"))
		{
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
		
			newobj=(GameObject)GameObject.Instantiate(artistsmodel,new Vector3(-0.1452068f, 0.4596634f, 3.866337f),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Artist's Model"+numbercharacters;
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}	
		xstart+=btnwidth+25;
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2-60,btnwidth,btnheight),"Paladin"))
			{
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
		
			newobj=(GameObject)GameObject.Instantiate(paladin,new Vector3(-0.1452068f, 0.6377649f, 3.866337f),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Paladin"+numbercharacters;
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}
		xstart=-200;
		
		if (GUI.Button(new Rect(Screen.width/2+xstart,Screen.height/2+20,btnwidth,btnheight),"Talking Head"))
		{
			if (clearOnCharLoad==0) ClearScene();
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
		
			newobj=(GameObject)GameObject.Instantiate(talkinghead,new Vector3(-0.1452068f, 0.6377649f, 3.866337f),ROT);
			numbercharacters+=1;
			selectedjoint="MainMover";
				charactername="Talking Head"+numbercharacters;
				CharacterScript cscript=(CharacterScript)newobj.GetComponent("CharacterScript");
				cscript.charactername=charactername;
				cscript.RenameCharacter("_"+charactername);
				characterselectcount=0;
		}
		
		// Cancel returns to the main menu rather than to the scene.
		if (GUI.Button(new Rect(Screen.width/2+50,Screen.height/2+100,btnwidth,btnheight),"Cancel"))
		{
			showMainMenuCount=1;
			characterselectcount=0;	
		}
	}
	
	/// <summary>
	/// Destroys every Character- and Prop-tagged object; joints go only if they sit inside a
	/// destroyed character.
	/// </summary>
	public virtual void ClearScene()
	{
		GameObject[] chars=null;
		chars=GameObject.FindGameObjectsWithTag("Character");
		foreach(GameObject obj in chars) Destroy(obj);
		
		GameObject[] props=null;
		props=GameObject.FindGameObjectsWithTag("Prop");
		foreach(GameObject propobj in props) Destroy(propobj);
		
		
	}
	
	/// <summary>
	/// Fixed credits panel; Done closes it and reopens the main menu.
	/// </summary>
	public virtual void DrawCredits()
	{
		
		GUISkin buttonskin=null;
		
		if (Screen.height>1024)
		{
			buttonskin=ipad3btn_skin;
		}
		else
		{
			buttonskin=ipad1btn_skin;
		}
		GUI.skin=buttonskin;
		
		if (Screen.height>1024) GUI.DrawTexture(new Rect(Screen.width/2-180,Screen.height/2-300,370,700),panel_bg);
		else GUI.DrawTexture(new Rect(Screen.width/2-150,Screen.height/2-250,400,520),panel_bg);
		

		GUI.Label(new Rect(Screen.width/2,Screen.height/2-220,150,300),"CREDITS");
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/2-190,600,300),"Programmed by Sam Porter");
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/2-160,600,300),"Human Figure by Chris Miller");
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/2-130,600,300),"Other models by Sam Porter");
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/2-100,600,300),"Special thanks to Dana Reed");
		GUI.Label(new Rect(Screen.width/2-100,Screen.height/2-70,600,300),"Extra graphics by Lee Morgan");
		
		if (GUI.Button(new Rect(Screen.width/2-40,Screen.height/2+200,140,80),"Done"))
		{
			showcredits=false;
			showMainMenuCount=1;
		}
	}
	
	/// <summary>
	/// Shown on every OnGUI call while firstrun is "yes". Show Tutorial hides it for this session
	/// only, while Done also stores "no" so later launches skip it.
	/// </summary>
	public virtual void ShowIntro()
	{
		GUI.DrawTexture(new Rect(Screen.width/2-300,Screen.height/2-300,600,500),panel_bg);
		GUI.Label(new Rect(Screen.width/2-250,Screen.height/2-200,500,300),"Welcome to Touchanimator\n\n If this is your first time using Touchanimator you might want to view the tutorial.\nRemember that you can see the Tutorial at any time from the 'Main Menu' button.");
		
		if (GUI.Button(new Rect(Screen.width/2-50,Screen.height/2+20,120,30),"Show Tutorial"))
			{
				showtutorial=true;
				firstrun="no";
			}
		
		if (GUI.Button(new Rect(Screen.width/2-50,Screen.height/2+90,100,30),"Done"))
		{
			firstrun="no";
			PlayerPrefs.SetString("Firstrun","no");
		}
		
	}
	
	/// <summary>
	/// Same save as the main menu's Save entry, inside its own panel; DONE only closes the panel.
	/// </summary>
	public virtual void DrawSaveMenu()
	{
		if (Screen.height>1024) GUI.DrawTexture(new Rect(Screen.width/2-180,Screen.height/2-300,500,500),panel_bg);
		else GUI.DrawTexture(new Rect(Screen.width/2-150,Screen.height/2-250,500,400),panel_bg);
		
		GUI.Label(new Rect(Screen.width/2,Screen.height/2-250,200,60),"SAVE ANIMATION");
		
		
		if (GUI.Button(new Rect(Screen.width/2,Screen.height/2-60,100,40),"SAVE"))
		{
			string animdata=SaveAnimationData();
			PlayerPrefs.SetString("Animdata",animdata);
		}
		
		if (GUI.Button(new Rect(Screen.width/2+20,Screen.height/2+80,140,60),"DONE"))
			showsavemenucount=0;		
		
	}
	
	/// <summary>
	/// Reads the saved string on every draw and shows it in a text area; LOAD passes that stored
	/// string, not any edits to the text area, to ParseAnimationData.
	/// </summary>
	public virtual void DrawLoadMenu()
	{
		
		if (Screen.height>1024) GUI.DrawTexture(new Rect(Screen.width/2-180,Screen.height/2-300,500,500),panel_bg);
		else GUI.DrawTexture(new Rect(Screen.width/2-150,Screen.height/2-250,500,400),panel_bg);
		
		GUI.Label(new Rect(Screen.width/2,Screen.height/2-250,200,60),"LOAD ANIMATION");
		
		string lstring=PlayerPrefs.GetString("Animdata");
		GUI.TextArea(new Rect(Screen.width/2-100,Screen.height/2-150,400,200),"Data="+lstring);
		
		if (GUI.Button(new Rect(Screen.width/2+20,Screen.height/2+80,140,35),"LOAD"))
			ParseAnimationData(lstring);
		
		if (GUI.Button(new Rect(Screen.width/2+20,Screen.height/2+120,140,35),"DONE"))
			showloadmenucount=0;	
		
	}
	
	/// <summary>
	/// Builds the save string: the character name and "/", then per joint its name, four
	/// "_"-separated groups of "time x y z " quads (rotation, translation, Blender Euler, Blender
	/// translation) and a closing "/". One rotation key at 0 with values 5,0,0 gives the group "0 5
	/// 0 0 ".
	/// </summary>
	public virtual string SaveAnimationData()
	{
		string outputstring=null;
		outputstring=charactername+"/";
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
			JointScript jobj=(JointScript)gobj.GetComponent("JointScript");
			outputstring+=jobj.jointname+"_";
			AnimationCurve xrotcurve=jobj.xrotcurve;
			AnimationCurve yrotcurve=jobj.yrotcurve;
			AnimationCurve zrotcurve=jobj.zrotcurve;
			AnimationCurve xtranscurve=jobj.xtranscurve;
			AnimationCurve ytranscurve=jobj.ytranscurve;
			AnimationCurve ztranscurve=jobj.ztranscurve;
			
			AnimationCurve blenderEulerX=jobj.blenderEulerX;
			AnimationCurve blenderEulerY=jobj.blenderEulerY;
			AnimationCurve blenderEulerZ=jobj.blenderEulerZ;
			AnimationCurve blenderTransX=jobj.blenderTransX;
			AnimationCurve blenderTransY=jobj.blenderTransY;
			AnimationCurve blenderTransZ=jobj.blenderTransZ;
			
			
			// Keys of the Y and Z curves are read at the X curve's indices, so each group's three
			// curves must hold the same number of keys at matching times.
			for(int t=0;t<xrotcurve.keys.Length;t++)
			{
				Keyframe xkey=xrotcurve.keys[t];
				Keyframe ykey=yrotcurve.keys[t];
				Keyframe zkey=zrotcurve.keys[t];
				
				outputstring+=xkey.time+" "+xkey.value+" "+ykey.value+" "+zkey.value+" ";
			}
			
			outputstring+="_";
			
			for(int t=0;t<xtranscurve.keys.Length;t++)
			{
				Keyframe xkey=xtranscurve.keys[t];
				Keyframe ykey=ytranscurve.keys[t];
				Keyframe zkey=ztranscurve.keys[t];
				
				outputstring+=xkey.time+" "+xkey.value+" "+ykey.value+" "+zkey.value+" ";
			}
			
			outputstring+="_";
			
			
			{
			
			for(int t=0;t<blenderEulerX.keys.Length;t++)
			{
				Keyframe xkey=blenderEulerX.keys[t];
				Keyframe ykey=blenderEulerY.keys[t];
				Keyframe zkey=blenderEulerZ.keys[t];
			
				outputstring+=xkey.time+" "+xkey.value+" "+ykey.value+" "+zkey.value+" ";
			}
			
			outputstring+="_";
			
			for(int t=0;t<blenderTransX.keys.Length;t++)
			{
				Keyframe xkey=blenderTransX.keys[t];
				Keyframe ykey=blenderTransY.keys[t];
				Keyframe zkey=blenderTransZ.keys[t];
				
				outputstring+=xkey.time+" "+xkey.value+" "+ykey.value+" "+zkey.value+" ";
			}
			
			}
			
			outputstring+="/";
		}
		
		return outputstring;
	}
	
	/// <summary>
	/// Rebuilds a character from a save string. For a Cartoon Character, Human Figure or Dragon it
	/// destroys one Character-tagged object and spawns that prefab; it then adds each record's keys
	/// to joints whose jointname matches. Keys are added to the existing curves; the curves are not
	/// cleared first.
	/// </summary>
	public virtual void ParseAnimationData(string instring)
	{
		string[] records=instring.Split("/"[0]);
		
		// The number that New appends to a character's name is dropped, so "Dragon2" rebuilds a
		// dragon.
		string tempcharname=records[0].TrimEnd("0123456789".ToCharArray());
		GameObject newobj=null;
		Quaternion ROT;
		
		if (tempcharname=="Cartoon Character")
		{
			// Only the first Character-tagged object found is replaced, and charactername is set
			// without a number, unlike characters made with New.
			newobj=GameObject.FindWithTag("Character");
			Destroy(newobj);
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
			newobj=(GameObject)GameObject.Instantiate(amcharacter,new Vector3(0, 0.606472f, 0),ROT);
			selectedjoint="MainMover";
				charactername="Cartoon Character";
		}
		
		if (tempcharname=="Human Figure")
		{
			newobj=GameObject.FindWithTag("Character");
			Destroy(newobj);
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
			newobj=(GameObject)GameObject.Instantiate(humanfigure,new Vector3(0, 0.4928474f, 0),ROT);
			selectedjoint="MainMover";
				charactername="Human Figure";
		}
		
		if (tempcharname=="Dragon")
		{
			newobj=GameObject.FindWithTag("Character");
			Destroy(newobj);
			ROT = new Quaternion(0,1,0,-1.629207E-07f);
			newobj=(GameObject)GameObject.Instantiate(dragon,new Vector3(-0.1452068f, 0.4596634f, 3.866337f),ROT);
			selectedjoint="MainMover";
			charactername="Dragon";
		}

		//start at offset 1
		for(int i=1;i<records.Length;i++)
		{
			// Record 0 holds the character name, so joint records start at 1. The trailing "/"
			// also leaves a last record with no joint data.
			string joint=records[i];
			// Fields are split on '_'; the name is all before the last four groups, so it may hold '_'.
			string[] data=joint.Split("_"[0]);
			// For a joint named "Left_Hand" the record splits into six parts, so n=1, the name is
			// parts 0 to 1 rejoined, and rotation data is at part 2. A name with no "_" gives five
			// parts and n=0.
			int n=Mathf.Max(data.Length-5,0);
			string thejoint=string.Join("_",data,0,n+1);
			GameObject[] joints=null;
			joints=GameObject.FindGameObjectsWithTag("Joint");
			foreach(GameObject gobj in joints)
			{
				JointScript jobj=(JointScript)gobj.GetComponent("JointScript");
				if (thejoint==jobj.jointname)
				{
					
					Debug.Log("Parsing "+jobj.jointname);

					string rotdata=data[n+1];
					string[] rotkeys=rotdata.Split(" "[0]);
					// Length-1 skips the empty piece left by each group's trailing space. For
					// example, "0 5 0 0 " splits into five pieces, so the loop runs once at index
					// 0 and stops at 4.
					for(int key=0;key<rotkeys.Length-1;key+=4)
					{
						// float.Parse throws on any piece that is not a number, which stops the
						// load partway through.
						float rtime=float.Parse(rotkeys[key]);
						float rxv=float.Parse(rotkeys[key+1]);
						float ryv=float.Parse(rotkeys[key+2]);
						float rzv=float.Parse(rotkeys[key+3]);
						
						Debug.Log(""+rtime+" "+rxv+" "+ryv+" "+rzv);
							
						jobj.xrotcurve.AddKey(rtime,rxv);
						jobj.yrotcurve.AddKey(rtime,ryv);
						jobj.zrotcurve.AddKey(rtime,rzv);
					}
					string transdata=data[n+2];
					string[] tkeys=transdata.Split(" "[0]);
					for(int key=0;key<tkeys.Length-1;key+=4)
					{
						float transtime=float.Parse(tkeys[key]);
						float txv=float.Parse(tkeys[key+1]);
						float tyv=float.Parse(tkeys[key+2]);
						float tzv=float.Parse(tkeys[key+3]);
						
						Debug.Log(""+transtime+" "+txv+" "+tyv+" "+tzv);
						
						jobj.xtranscurve.AddKey(transtime,txv);
						jobj.ytranscurve.AddKey(transtime,tyv);
						jobj.ztranscurve.AddKey(transtime,tzv);
					}
					
					string blenderEulerData=data[n+3];
					string[] blenderEulerKeys=blenderEulerData.Split(" "[0]);
					for(int key=0;key<blenderEulerKeys.Length-1;key+=4)
					{
						float rtime=float.Parse(blenderEulerKeys[key]);
						float rxv=float.Parse(blenderEulerKeys[key+1]);
						float ryv=float.Parse(blenderEulerKeys[key+2]);
						float rzv=float.Parse(blenderEulerKeys[key+3]);
						jobj.blenderEulerX.AddKey(rtime,rxv);
						jobj.blenderEulerY.AddKey(rtime,ryv);
						jobj.blenderEulerZ.AddKey(rtime,rzv);
					}
					
					string blenderTransData=data[n+4];
					string[] blenderTransKeys=blenderTransData.Split(" "[0]);
					for(int key=0;key<blenderTransKeys.Length-1;key+=4)
					{
						float rtime=float.Parse(blenderTransKeys[key]);
						float rxv=float.Parse(blenderTransKeys[key+1]);
						float ryv=float.Parse(blenderTransKeys[key+2]);
						float rzv=float.Parse(blenderTransKeys[key+3]);
						jobj.blenderTransX.AddKey(rtime,rxv);
						jobj.blenderTransY.AddKey(rtime,ryv);
						jobj.blenderTransZ.AddKey(rtime,rzv);
					}
				
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Thin wrapper over string.Trim, which removes leading and trailing whitespace.
	/// </summary>
	public virtual string StripWhiteSpace(string str)
	{
		return str.Trim();
	}
	
	/// <summary>
	/// Drops the last five characters of the data path and then its last path segment, and appends
	/// "/Documents". For example, "/a/b/X.app/Data" becomes "/a/b/X.app", then "/a/b", then
	/// "/a/b/Documents".
	/// </summary>
	public virtual string GetiPhoneDocumentsPath()
	{
		string path=Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip application name
        path = path.Substring(0, path.LastIndexOf("/"));
		return path + "/Documents";
	}
	
	/// <summary>
	/// Draws the play/pause button, the frame strip with the selected joint's keys and the pointer,
	/// the frame and length buttons that open the calculator, and the timeline move/delete toggles.
	/// </summary>
	public virtual void DrawTimeslider()
	{
		GUI.skin=whiteskin;
		
		Texture tempbtnpic=null;
		if (playcount==0)
		{
			tempbtnpic=play_btn;
		}
		else
		{
			tempbtnpic=pause_btn;
		}
		
		// The first press starts playback and, with scrub audio on, loops the clip. The second
		// press runs the same start steps, then the count of 2 returns to Normal and stops audio.
		// Both presses click and call ResetPositions on every joint.
		if (GUI.Button(new Rect(btnwidth+20,Screen.height-140,90,90),tempbtnpic))
		{
			audio.PlayOneShot(clicksound);
			playcount+=1;
			playmode="Playing";
			if (playaudiocount>0)
			{
			audio.clip=theaudio;
			audio.loop=true;
			audio.Play();
			}
			GameObject[] joints=null;
			joints=GameObject.FindGameObjectsWithTag("Joint");
			foreach(GameObject obj in joints)
			{
				JointScript jscript=(JointScript)obj.GetComponent("JointScript");
				jscript.ResetPositions();
			}
			if (playcount>1)
			{
				playmode="Normal";
				playcount=0;
				audio.Stop();
			}
		}
		
		
		// Screen.width and the frame range are both ints, so this is integer division. For
		// example, 1024 pixels over frames 0 to 100 gives 10 pixels per frame. maxframes must stay
		// above startframe, which the calculator enforces.
		ticksize=(int)Mathf.Floor(Screen.width/(maxframes-startframe));
		
		int xpos=0;
		// Draws maxframes-startframe+1 cells across the bottom 40 pixels.
		for(int i=0;i <maxframes-startframe+1;i+=1)
		{
			GUI.DrawTexture(new Rect(xpos,Screen.height-40,ticksize,40),framepic);
			xpos=i*ticksize;
		}
		
		GameObject[] joints2=null;
		joints2=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints2)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			if (jscript.jointname==selectedjoint)
			{
				AnimationCurve ac1=jscript.xrotcurve;
	
		// Shows only the selected joint's rotation-X keys. Key time 7.0 at frametime 0.5 is frame
		// 14; with startframe 10 it is drawn 4 cells in. Keys at or before startframe are not
		// drawn.
		for(int f=0;f < ac1.keys.Length;f++)
			{
			Keyframe thiskey=ac1.keys[f];
			float keytime=Mathf.Round(thiskey.time/frametime);
			if (keytime>startframe)
			{
			keytime-=startframe;
			GUI.DrawTexture(new Rect(keytime*ticksize,Screen.height-40,ticksize,40),selectedkeypic);
			}
			}
				}
		}
		
		// While stopped the pointer follows pointerx, set by scrubbing or the calculator; while
		// playing a marker follows the playing frame.
		if (playmode=="Normal")	GUI.DrawTexture(new Rect(pointerx,Screen.height-40,ticksize,40),pointer);
		if (playmode=="Playing")	
			{
			float fpositiontime=((frame-startframe)*ticksize);
			GUI.DrawTexture(new Rect(fpositiontime,Screen.height-40,ticksize,40),blackkeypic);
			}
		
		
		float ypos=0;
		
		ypos=Screen.height-120;
		if (Screen.height>1024) ypos=Screen.height-160;
		
		if (Screen.height>1024) 
		{
			GUI.skin=amig_white_big; //ipad3
			ypos=Screen.height-120;
		}
		else GUI.skin=amiga_white;
		
		if (Screen.height>1024) GUI.Box (new Rect(Screen.width/2-80, ypos, 300, 65),"");
		else GUI.Box (new Rect(Screen.width/2-65, ypos-5, 260, 45),"");
	
		// Each button toggles the calculator and chooses what its OK writes. The current-frame
		// button sets startframe, the slash sets the current frame, and the length button sets
		// maxframes.
		if (GUI.Button(new Rect(Screen.width/2-60, ypos+5, 100, 80),""+frame))
		{
			framecalculatorMode="startframe";
			showcalculatorcount+=1;
			if (showcalculatorcount>1) showcalculatorcount=0;
		}
		if (GUI.Button(new Rect(Screen.width/2+50, ypos+5, 32, 80),"/"))
		{
			framecalculatorMode="setframe";
			showcalculatorcount+=1;
			if (showcalculatorcount>1) showcalculatorcount=0;
		}
		if (GUI.Button(new Rect(Screen.width/2+90, ypos+5, 100, 80),""+maxframes))
		{
			framecalculatorMode="maxframes";
			showcalculatorcount+=1;
			if (showcalculatorcount>1) showcalculatorcount=0;
		}
		
		GUI.skin=transpskin;
		
		
		// Move and delete exclude each other: turning one on clears the other's count, and a
		// second press returns timelinemode to "normal".
		if (GUI.Button(new Rect(btnwidth+120,ypos-40, 64,64),timeline_move_btn))
		{
			timelinemode="move";
			timeline_move_count+=1;
			if (timeline_move_count>1) 
				{
					timeline_move_count=0;
					timelinemode="normal";
				}
			timeline_delete_count=0;
		}
		if (timeline_move_count>0) GUI.DrawTexture(new Rect(btnwidth+120,ypos-40,64,64),timeline_move_btn_on);
		
		if (GUI.Button(new Rect(btnwidth+200,ypos-40, 64,64),timeline_delete_btn))
		{
			timelinemode="delete";
			timeline_delete_count+=1;
			if (timeline_delete_count>1) 
				{
					timeline_delete_count=0;
					timelinemode="normal";
				}
			timeline_move_count=0;
		}
		if (timeline_delete_count>0) GUI.DrawTexture(new Rect(btnwidth+200,ypos-40,64,64),timeline_delete_btn_on);
		

	}
	
	/// <summary>
	/// Small-screen digit pad drawn inside a 400-pixel group, so all rects inside are relative to
	/// the group. OK writes the number into whichever field framecalculatorMode names, then clears
	/// the digits and closes.
	/// </summary>
	public virtual void ShowCalculator()
	{
		GUI.BeginGroup (new Rect (Screen.width/2-200, Screen.height/2-300, 400, 400));
		
		GUI.skin=myskin;
		if (Screen.height>1024) GUI.skin=ipad3btn_skin;
		
		// All controls are now inside this group.
		GUI.DrawTexture(new Rect(0,0,400,400),dopesheet_bg);
		
		int xpos=20;
		int ypos=40;
		// x steps 20, 90, 160, 230 and wraps after passing 230, so digits sit four to a row: 0 to
		// 3, 4 to 7, then 8 and 9.
		for(int t=0;t <10;t++)
		{
			if (GUI.Button(new Rect(xpos,ypos, 64,64),""+t))
			{
				numbers.Push(t);
			}
			xpos+=70;
			if (xpos>230) 
			{
				xpos=20;
				ypos+=70;
			}
		}	
		
		calculatorFinalNumber=0;
		int power=1;
		// Rebuilt from the digits on every draw, rightmost digit first. For example, digits 1,2,5
		// give 5*1+2*10+1*100 = 125. Ten or more digits can go past int range, and C# int
		// arithmetic wraps by default.
		for(int j=numbers.length-1;j>=0;j--)
		{
		int intA=(int)numbers[j];
		
		calculatorFinalNumber+=(intA*power);
		
		power*=10;	
		}
		//Begin by working from the right most
		//increment the power after each pass
			
		
		
		GUI.Label(new Rect(10,0,200,40),"Frame: "+calculatorFinalNumber);
		
		if (GUI.Button(new Rect(80,350, 60,60),"OK"))
			{
				if (framecalculatorMode=="setframe")
				{
					frame=calculatorFinalNumber;
					playtime=frame*frametime;
					pointerx=(frame-startframe)*ticksize;
					numbers=new Array();
					calculatorframecount=0;
					showcalculatorcount=0;
					calculatorFinalNumber=0;
				}
				if (framecalculatorMode=="startframe")
				{
					startframe=calculatorFinalNumber;
					// startframe is kept below maxframes; for example, 150 with a length of 100
					// becomes 99. The playhead then jumps to the new start.
					if (startframe>=maxframes) startframe=maxframes-1;
					frame=startframe;
					playtime=frame*frametime;
					pointerx=(frame-startframe)*ticksize;
					numbers=new Array();
					calculatorframecount=0;
					showcalculatorcount=0;
					calculatorFinalNumber=0;
				}
				if (framecalculatorMode=="maxframes")
				{
					maxframes=calculatorFinalNumber;
					// A length of 0 would make the dopesheet and timeline empty, so the minimum is
					// 1, and maxframes stays above startframe for the ticksize division.
					if (maxframes==0) maxframes=1;
					if (maxframes<=startframe) maxframes=startframe+1;
					numbers=new Array();
					calculatorframecount=0;
					showcalculatorcount=0;
					calculatorFinalNumber=0;
				}
			}
			
			// Cancel discards the typed digits but keeps framecalculatorMode.
			if (GUI.Button(new Rect(10,350, 60,60),"Cancel"))
			{
					showcalculatorcount=0;
					numbers=new Array();
			}
		// End the group we started above. This is very important to remember!
		GUI.EndGroup ();
		
	}
	

	/// <summary>
	/// Large-screen digit pad in a 700-pixel group. x steps 20 to 420 by 100, so digits sit five to
	/// a row; number building and the maxframes limits match the small version.
	/// </summary>
	public virtual void ShowCalculatorIpad3()
	{
		GUI.BeginGroup (new Rect (Screen.width/2-300, Screen.height/2-300, 700, 700));
		
		GUI.skin=myskin;
		
		// All controls are now inside this group.
		GUI.DrawTexture(new Rect(0,0,700,700),dopesheet_bg);
		
		int xpos=20;
		int ypos=40;
		for(int t=0;t <10;t++)
		{
			if (GUI.Button(new Rect(xpos,ypos, 80,80),""+t))
			{
				numbers.Push(t);
			}
			xpos+=100;
			if (xpos>420) 
			{
				xpos=20;
				ypos+=100;
			}
		}	
		
		calculatorFinalNumber=0;
		int power=1;
		for(int j=numbers.length-1;j>=0;j--)
		{
		int intA=(int)numbers[j];
		
		calculatorFinalNumber+=(intA*power);
		
		power*=10;	
		}
		//Begin by working from the right most
		//increment the power after each pass
			
		
		
		GUI.Label(new Rect(10,0,200,20),"Frame: "+calculatorFinalNumber);
		
		if (GUI.Button(new Rect(150,650, 100,60),"OK"))
			{
				if (framecalculatorMode=="setframe")
				{
					frame=calculatorFinalNumber;
					playtime=frame*frametime;
					pointerx=(frame-startframe)*ticksize;
					numbers=new Array();
					calculatorframecount=0;
					showcalculatorcount=0;
					calculatorFinalNumber=0;
				}
				if (framecalculatorMode=="startframe")
				{
					startframe=calculatorFinalNumber;
					if (startframe>=maxframes) startframe=maxframes-1;
					pointerx=(frame-startframe)*ticksize;
					numbers=new Array();
					calculatorframecount=0;
					showcalculatorcount=0;
					calculatorFinalNumber=0;
				}
				if (framecalculatorMode=="maxframes")
				{
					maxframes=calculatorFinalNumber;
					if (maxframes==0) maxframes=1;
					if (maxframes<=startframe) maxframes=startframe+1;
					numbers=new Array();
					calculatorframecount=0;
					showcalculatorcount=0;
					calculatorFinalNumber=0;
				}
			}
			
			if (GUI.Button(new Rect(10,650, 100,60),"Cancel"))
			{
					showcalculatorcount=0;
					numbers=new Array();
			}
		// End the group we started above. This is very important to remember!
		GUI.EndGroup ();
		
	}
	
	/// <summary>
	/// Panel with a text field (up to 500 characters) for the clip address. Import starts the
	/// download coroutine and closes the panel at once, so the clip arrives later.
	/// </summary>
	public virtual void LoadAudioFromURLPanel()
	{
		GUI.BeginGroup (new Rect (Screen.width/2-300, Screen.height/2-300, 600, 500));
		GUI.skin=myskin;
		if (Screen.height>1024) GUI.skin=ipad3btn_skin;
		// All controls are now inside this group.
		GUI.DrawTexture(new Rect(0,0,600,500),dopesheet_bg);
	
		GUI.Label(new Rect(150,10,300,32),"Load an Audio Clip from URL");
		
		audiourl=GUI.TextField(new Rect(50,150,450,30),audiourl,500);
		if (GUI.Button(new Rect(250,250,btnwidth,btnheight),"Import from Web"))
			{
				StartCoroutine(ImportAudioFromWeb());
				showLoadAudioPanel=false;
			}
		if (GUI.Button(new Rect(250,350,btnwidth,btnheight),"Cancel"))
			showLoadAudioPanel=false;
		
		GUI.EndGroup();
		
		
	}
	
	/// <summary>
	/// Yielding the WWW object suspends the coroutine until the download finishes. The clip it
	/// yields then replaces theaudio and the audio source's clip for scrubbing and playback.
	/// </summary>
	public virtual IEnumerator ImportAudioFromWeb()
	{
		WWW www=new WWW(audiourl);
		yield return www;
		theaudio=www.audioClip;
		audio.clip=theaudio;
	}
	
	/// <summary>
	/// Each prop spawns at the first Character-tagged object's position and rotation, so a
	/// character must be in the scene. The new prop is marked selected and touchmode switches to
	/// "prop".
	/// </summary>
	public virtual void DrawAddPropPanel()
	{
		GUI.skin=myskin;
		if (Screen.height>1024) GUI.skin=ipad3btn_skin;
		
		GameObject charobj=GameObject.FindWithTag("Character");
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel_bg);
		GUI.Label(new Rect(Screen.width/2-150,80,200,64),"Choose a Prop");
		
		float xind=300;
		float yind=200;
		
		PropScript propscript=null;
		
		if (GUI.Button(new Rect(xind,yind,btnwidth,btnheight),"Box"))
		{
			GameObject thebox=(GameObject)GameObject.Instantiate(box_prop,charobj.transform.position,charobj.transform.rotation);
			propscript=(PropScript)thebox.GetComponent("PropScript");
			propscript.selected=true;
			showaddproppanel_count=0;
			touchmode="prop";
		}
		xind+=btnwidth+10;
		if (GUI.Button(new Rect(xind,yind,btnwidth,btnheight),"Ball"))
		{
			GameObject theball=(GameObject)GameObject.Instantiate(ball_prop,charobj.transform.position,charobj.transform.rotation);
			propscript=(PropScript)theball.GetComponent("PropScript");
			propscript.selected=true;
			showaddproppanel_count=0;
			touchmode="prop";
		}
		
		xind+=btnwidth+10;
		if (GUI.Button(new Rect(xind,yind,btnwidth,btnheight),"Sword"))
		{
			GameObject thesword=(GameObject)GameObject.Instantiate(sword_prop,charobj.transform.position,charobj.transform.rotation);
			// The sword is lifted 2.5 units above the character's origin and the gun, below, 2.0.
			float swordY=thesword.transform.position.y+2.5f;
			Vector3 tp=thesword.transform.position;
			tp.y=swordY;
			thesword.transform.position=tp;
			propscript=(PropScript)thesword.GetComponent("PropScript");
			propscript.selected=true;
			showaddproppanel_count=0;
			touchmode="prop";
		}
		
		xind=300;
		yind+=btnheight+20;
		if (GUI.Button(new Rect(xind,yind,btnwidth,btnheight),"Gun"))
		{
			GameObject thegun=(GameObject)GameObject.Instantiate(gun_prop,charobj.transform.position,charobj.transform.rotation);
			float gunY=thegun.transform.position.y+2.0f;
			Vector3 tp=thegun.transform.position;
			tp.y=gunY;
			thegun.transform.position=tp;
			propscript=(PropScript)thegun.GetComponent("PropScript");
			propscript.selected=true;
			showaddproppanel_count=0;
			touchmode="prop";
		}
		xind+=btnwidth+10;
		if (GUI.Button(new Rect(xind,yind,btnwidth,btnheight),"Chair"))
		{
			GameObject thechair=(GameObject)GameObject.Instantiate(chair_prop,charobj.transform.position,charobj.transform.rotation);
			
			// Chair and tablet get X then Y Euler angles in two separate assignments; the second
			// re-reads eulerAngles, so it sees the first rotation already applied.
			int chairRotX=-90;
			Vector3 angles=thechair.transform.eulerAngles;
			angles.x=chairRotX;
			thechair.transform.eulerAngles=angles;
		
			int chairRotY=-180;
			angles=thechair.transform.eulerAngles;
			angles.y=chairRotY;
			thechair.transform.eulerAngles=angles;
		
			
			propscript=(PropScript)thechair.GetComponent("PropScript");
			propscript.selected=true;
			showaddproppanel_count=0;
			touchmode="prop";
		}
		xind+=btnwidth+10;
		if (GUI.Button(new Rect(xind,yind,btnwidth,btnheight),"Tablet"))
		{
			GameObject theipad=(GameObject)GameObject.Instantiate(ipad3_prop,charobj.transform.position,charobj.transform.rotation);
			int ipadRotX=-90;
			Vector3 angles=theipad.transform.eulerAngles;
			angles.x=ipadRotX;
			theipad.transform.eulerAngles=angles;
		
			int ipadRotY=-180;
			angles=theipad.transform.eulerAngles;
			angles.y=ipadRotY;
			theipad.transform.eulerAngles=angles;
		
			propscript=(PropScript)theipad.GetComponent("PropScript");
			propscript.selected=true;
			showaddproppanel_count=0;
			touchmode="prop";
		}
		
		xind=300;
		yind+=btnheight+50;
		if (GUI.Button(new Rect(Screen.width/2-64,yind,btnwidth,btnheight),"Import from Web"))
		{
			showObjImportPanelCount=1;
			showaddproppanel_count=0;
		}
		
		if (GUI.Button(new Rect(Screen.width/2-60,Screen.height-300,80,60),"Cancel"))
			showaddproppanel_count=0;
	}
	
	/// <summary>
	/// Lists every joint in the scene as a button grid that wraps when x passes 250 pixels from the
	/// right edge; choosing one parents the selected props to it.
	/// </summary>
	public virtual void DrawParentPropPanel()
	{
		GUI.skin=myskin;
		if (Screen.height>1024) GUI.skin=ipad3btn_skin;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel_bg);
		GUI.Label(new Rect(Screen.width/2-150,80,200,32),"Choose a joint to parent to");
		
		
		float x=120;
		float y=250;
		
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			string jname=jscript.jointname;
			if (GUI.Button(new Rect(x,y,btnwidth,btnheight),jname))
			{
				ParentProp(jname);
				showparentproppanel_count=0;
			}
			x=x+btnwidth+10;
			if (x>Screen.width-250)
			{
				x=120;
				y+=btnheight+10;
			}
	
		}
		if (GUI.Button(new Rect(Screen.width/2-200,Screen.height-300,80,60),"Cancel"))
			showparentproppanel_count=0;
	}
	
	/// <summary>
	/// Every selected prop is parented to every joint with that name, so when several characters
	/// share the name the last one found wins. parentobj must be set before SetParentOffset runs.
	/// </summary>
	public virtual void ParentProp(string jname)
	{
		Debug.Log("Parent to..."+jname);
		GameObject[] props=null;
		props=GameObject.FindGameObjectsWithTag("Prop");
		foreach(GameObject obj in props)
		{
			PropScript pscript=(PropScript)obj.GetComponent("PropScript");
			if (pscript.selected)
			{
				GameObject[] joints=null;
				joints=GameObject.FindGameObjectsWithTag("Joint");
				foreach(GameObject jobj in joints)
				{
					JointScript jscript=(JointScript)jobj.GetComponent("JointScript");
					if (jscript.jointname==jname)
					{
						pscript.parentobj=jobj;
						pscript.parented=true;
						pscript.SetParentOffset();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spreadsheet view: joint names down the left, frames across in 40-pixel columns inside a
	/// group starting at x=120, key cells 35 by 20 pixels. Rows start at y=50 (60 on large screens)
	/// and are 30 pixels apart; the selection and move code uses the same numbers.
	/// </summary>
	public virtual void DrawDopesheet()
	{
		GUISkin buttonskin=null;
		float hpos=50.0f;
		if (Screen.height>1024) 
		{
			buttonskin=ipad3btn_skin;
			hpos=70.0f;
		}
		else buttonskin=ipad1btn_skin;
		
		GUI.skin=buttonskin;
	
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),dopesheet_bg);
	
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			GUI.Label(new Rect(30,hpos,200,30),jscript.jointname);
			hpos+=30;
		}
		
	    
		float timelinetop=Screen.height-100; // iPad1
		if (Screen.height>1024) timelinetop=Screen.height-200; // iPad3
		
		// The group clips the grid above the buttons and scrollbar at the bottom.
		GUI.BeginGroup (new Rect (120, 0, Screen.width-20, timelinetop));
		
	//Preview
		float xpos=10;
		float ypos=20;
		if (Screen.height>1024) ypos=70;
		
		float ypos2=20;
		
for(int i=0;i <maxframes+1;i+=1)
	{
		// Every x in the grid subtracts dopesheet_offx, which is how the scrollbar scrolls the
		// view.
		GUI.Label(new Rect(xpos-dopesheet_offx,ypos2,60,30),""+i);
		xpos+=40;
	}
	
		xpos=10;
		ypos=50;
		if (Screen.height>1024) ypos=60;
	
	// The same joints array feeds the names, the empty cells and the keys, so each row's label and
	// cells belong to the same joint.
	for (int t=0;t<joints.Length;t++)
	{
	for(int i=0;i <maxframes+1;i+=1)
	{
		GUI.DrawTexture(new Rect(xpos-dopesheet_offx,ypos,35,20),framepic);
		xpos+=40;
	}
	xpos=10;
	ypos+=30;
	}
	
	
	float keypreview_x=10;
	float keypreview_y=50;
	if (Screen.height>1024) keypreview_y=60;
	
		foreach(GameObject gobj in joints)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			
			for(int i=0;i <maxframes+1;i+=1)
		{
			
			// A selected key is drawn twice; the highlight texture goes over the plain key cell.
			if (jscript.IsKeyAtTime(i*frametime)) GUI.DrawTexture(new Rect(keypreview_x-dopesheet_offx,keypreview_y,35,20),selectedkeypic);
			if (jscript.IsKeySelectedAtIndex(i)) GUI.DrawTexture(new Rect(keypreview_x-dopesheet_offx,keypreview_y,35,20),keyframehilightedpic);
			keypreview_x+=40;
		}
				keypreview_x=10;
				keypreview_y+=30;
		}
		
	
	GUI.EndGroup();
	
	float hcoord=30;
	GUI.skin=ipad1btn_skin;
	if (Screen.height>1024) 
	{
		hcoord=60;
		GUI.skin=ipad3btn_skin;
	}
	
	float l_y_coord=Screen.height-200;
	if (Screen.height>1024) l_y_coord=Screen.height-250;
	
	// A white backing marks the Select button while a selection drag is armed.
	if (selectrectcount>0) GUI.DrawTexture(new Rect(25,l_y_coord-5,110,hcoord+10.0f),whitepic);
	if (GUI.Button(new Rect(30,l_y_coord,100,hcoord),"Select"))
		{
			selectrectcount=1; //Select
			// Arming Select clears any old rectangle so stale bounds are not hit-tested.
			dopesheetselectrect=new Rect();
			selbtn="Select";
		}
		if (GUI.Button(new Rect(30,l_y_coord+hcoord+10,100,hcoord),"Deselect"))
				ResetSelectedKeys();
		// Move only arms the drag; Update measures the offset and moves the keys when the finger
		// lifts.
		if (GUI.Button(new Rect(200,l_y_coord,100,hcoord),"Move"))
		{
			selbtn="Move";
			dopesheetMoveCount=1;
		}
		if (GUI.Button(new Rect(400,l_y_coord,100,hcoord),"Delete"))
		{
			DeleteDopesheetSelectedKeys();
			selbtn="Delete";
		}
		// Done closes the dopesheet and clears every selection.
		if (GUI.Button(new Rect(Screen.width-150,l_y_coord,100,hcoord),"Done"))
		{
			showdopesheet=0;
			ResetSelectedKeys();
		}
		
	// Drawing the rectangle also refreshes dopesheetselectrect, which SetSelectedKeys reads when
	// the finger lifts.
	if (selectrectcount>0) DrawSelectRect(selectrect_x,selectrect_y,selectrect_width,selectrect_height);
		
	//horiz scroller
	GUI.skin=bighsliderskin;
	if (Screen.height>1024) GUI.skin=ipad3bighsliderskin;
	
	
	//Very confusing. Scrollbar uses pixels to determine speed. i.e. if number of frames is 100 and scrollbar is 100 pixels then 1 pixel=1 frame	
	dopesheet_offx=GUI.HorizontalScrollbar(new Rect(25,Screen.height-90,Screen.width-40,80),dopesheet_offx,1,0,maxframes*45);
	
	// While a move is armed, selected keys are previewed at their shifted columns.
	if (dopesheetMoveCount>0) DrawMoveKeysPreview();
	
	}
	
	/// <summary>
	/// Outlines the rectangle with four strips and stores its bounds. A leftward drag is flipped so
	/// x is the left edge and width positive; y and height are kept as given.
	/// </summary>
	public virtual void DrawSelectRect(float rStartX,float rStartY,float w,float h)
	{
		
			GUI.DrawTexture(new Rect(rStartX,rStartY,w,linewidth),whitepic);
			GUI.DrawTexture(new Rect(rStartX,rStartY,linewidth,h),whitepic);
			GUI.DrawTexture(new Rect(rStartX+w,rStartY,linewidth,h),whitepic);
			GUI.DrawTexture(new Rect(rStartX,rStartY+h,w,linewidth),whitepic);
			
			
			//Calculate selection rectangle
			float x,y,width,height;
			if (w>=0.0f) 
			{
				x=rStartX;
				width=w;
			}
			else
			{
				x=rStartX+w;
				width=-w;
			}
			y=rStartY;
			height=h;
			// The scroll offset is added back so the rectangle is in unscrolled coordinates. For
			// example, a rectangle drawn at x=300 with offset 80 is stored at 380, which
			// SetSelectedKeys compares with unscrolled cell positions.
			dopesheetselectrect=new Rect(x+dopesheet_offx,y,width,height);
	}
	
	public virtual void DrawMoveKeysPreview()
	{
	
		// Preview keys are drawn at half alpha over the real grid.
		Color temp=GUI.color;
		temp.a=0.5f;
		GUI.color=temp;
		
		float temp_x=10,temp_y=50;
		if (Screen.height>1024) temp_y=60;
		
		GameObject[] joints=null;
	joints=GameObject.FindGameObjectsWithTag("Joint");
	foreach(GameObject gobj in joints)
	{
	JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
	
	for(int i=0;i <maxframes+1;i+=1)
		{
		if (jscript.IsKeySelectedAtIndex(i))//and whether this keys in the selection
			{
			int frameOffsetSize=40;
			if (Screen.height>1024) frameOffsetSize=60;
			// Screen-space x: group origin 120 plus the column, minus scroll, plus the drag
			// offset. For example, an offset of 2 frames shifts the preview 80 pixels on small
			// screens and 120 on large ones.
			GUI.DrawTexture(new Rect(120+temp_x-dopesheet_offx+(dopesheetMoveOffsetFrames*frameOffsetSize),temp_y,35,20),keyframepic);
			}
		temp_x+=40;
		}
		temp_x=10;
		temp_y+=30;
	}
	
	//restore color so the rest of the GUI is not affected by alpha
	float newAlpha=1;

	// Alpha is set back to 1, not to the value read before the preview.
	Color tempcolor=GUI.color;
	tempcolor.a=newAlpha;
	GUI.color=tempcolor;
	}
	//Move all keys
	
	public virtual void DopesheetMoveKeys()
	{
		// Passes the whole-frame drag offset to each joint's MoveSelectedKeys.
		GameObject[] joints=null;
	joints=GameObject.FindGameObjectsWithTag("Joint");
	foreach(GameObject gobj in joints)
	{
	JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
	jscript.MoveSelectedKeys(dopesheetMoveOffsetFrames);
	}
	}
	
	/// <summary>
	/// Hit-tests each key cell, where DrawDopesheet draws it, against the stored rectangle. Rows
	/// start 50 px down (60 on large screens) and are 30 px apart, and columns start 130 px in and
	/// are 40 px apart. The same frame can be pushed twice if this runs again before a reset.
	/// </summary>
	public virtual void SetSelectedKeys()
	{
		
		float temp_x=130;
		float temp_y=20;
		if (Screen.height>1024) temp_y=30;
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
		temp_y+=30;
			
		for (int t=0;t<maxframes+1;t+=1)
			{			
			// Only cells that hold a key are tested, each at its unscrolled top-left. For example,
			// a rectangle spanning x 300 to 500 covers cells at 330, 370, 410, 450 and 490, so
			// frames 5 to 9. Frame index and its time go into the joint's two parallel selection
			// lists.
			if ((jscript)	&& (jscript.IsKeyAtTime(t*frametime)))
			{
				// The rectangle already holds the scroll offset, so the cell is taken unscrolled.
				Vector2 temppos=new Vector2(temp_x,temp_y);
				if (dopesheetselectrect.Contains(temppos)) 
				{
				jscript.selectedkeys.Push(t);
				jscript.selectedkeystime.Push(t*frametime);
			
				}
			}
			temp_x+=40;
		}
				temp_x=130;
		}
	
	}
	
	/// <summary>
	/// Clears every joint's dopesheet selection, as after a move, on Deselect and on Done.
	/// </summary>
	public virtual void ResetSelectedKeys()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			jscript.ResetSelectedKeys();
			}
	}
	
	
	/// <summary>
	/// Places the halo on the joint named selectedjoint; if several joints share the name, the last
	/// one found wins.
	/// </summary>
	public virtual void MoveSelectHaloToJoint()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
		if (jscript.jointname==selectedjoint)
			selecthalo.transform.position=gobj.transform.position;
		}
	}
	
	/// <summary>
	/// Returns "Normal" when no joint matches, otherwise the last matching joint's jointtype.
	/// </summary>
	public virtual string GetSelectedJointType()
	{
		string currenttype="Normal";
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
		if (jscript.jointname==selectedjoint)
			currenttype=jscript.jointtype;
		}
		return currenttype;
	}
	
	/// <summary>
	/// Keys only joints named selectedjoint at the current playtime; a name shared by several
	/// characters keys each of them.
	/// </summary>
	public virtual void KeySelected()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
		if (jscript.jointname==selectedjoint)
			jscript.SetKey(playtime);
		}
	}
	
	/// <summary>
	/// Keys every joint in the scene, across all characters, at the current playtime.
	/// </summary>
	public virtual void KeyAll()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			jscript.SetKey(playtime);
			}
	}
	
	/// <summary>
	/// Calls SetLinear at the current playtime on the joint or joints named selectedjoint.
	/// </summary>
	public virtual void SetLinear()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			if (jscript.jointname==selectedjoint)
				jscript.SetLinear(playtime);
			}
	}
	
	/// <summary>
	/// Removes the key at the current playtime from the selected joint only, unlike
	/// DeleteDopesheetSelectedKeys, which removes each joint's dopesheet-selected keys.
	/// </summary>
	public virtual void DeleteSelectedKeys()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			if (jscript.jointname==selectedjoint)
				jscript.DeleteKey(playtime);
			}
	}
	
	public virtual void DeleteDopesheetSelectedKeys()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
		jscript.DeleteSelectedKeys();
		}
	}
	
	/// <summary>
	/// Removes the key at the current playtime from every joint in the scene; keys at other times
	/// stay.
	/// </summary>
	public virtual void DeleteAllKeys()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			jscript.DeleteKey(playtime);
			}
	}
	
	/// <summary>
	/// Moves the key at movekeyStartTime to movekeyEndTime on every joint, then returns touch input
	/// to "normal".
	/// </summary>
	public virtual void EndMoveKey()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			jscript.MoveKey(movekeyStartTime,movekeyEndTime);
			}
			touchmode="normal";
	}
	
	/// <summary>
	/// Applies intangent and outtangent only when the selected joint has a key at playtime, and
	/// passes the "tx" channel name.
	/// </summary>
	public virtual void SetTangents()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			if (jscript.jointname==selectedjoint && jscript.IsKeyAtTime(playtime))
				jscript.SetTangentsForKeyAtTime("tx",playtime,intangent,outtangent);
			}
	}
	
	/// <summary>
	/// Every joint stores its own pose; PastePose asks every joint to apply what it stored.
	/// </summary>
	public virtual void CopyPose()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			jscript.CopyPose();
			}
	}
	
	public virtual void PastePose()
	{
		Debug.Log("PASTE TIME="+frametime);
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
			{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			jscript.PastePose();
			}
		
	}
	
	/// <summary>
	/// Full-screen export panel. "Choose Character" lists the characters, and picking one rebuilds
	/// the text for it; otherwise the current export text is shown in an editable text area.
	/// </summary>
	public virtual void ShowExportDialog()
	
	{
		GUI.skin=myskin;
		if (Screen.height>1024) GUI.skin=ipad3btn_skin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel_bg);
		GUI.Label(new Rect(Screen.width/2,30,200,40),"Export Animation");
		
		if (GUI.Button(new Rect(200,30,128,64),"Choose Character")) exportPanelMode="choosecharacter";
		
		if (exportPanelMode=="choosecharacter")
		{
		float temp_x=200;	
		float temp_y=200;
		
		GameObject[] chars=null;
		chars=GameObject.FindGameObjectsWithTag("Character");
		foreach(GameObject charobj in chars)
		{
		CharacterScript cscript=(CharacterScript)charobj.GetComponent("CharacterScript");
		if (GUI.Button(new Rect(temp_x,temp_y,128,64),cscript.charactername))
		{
			charactername=cscript.charactername;
			GetCharacterNamed(charactername);
			// ExportAnimation's Blender path walks the character named by charactername, so it is
			// set before the rebuild.
			finalstring=ExportAnimation();
			exportPanelMode="normal";
		}
		temp_x=temp_x+btnwidth+20;
		if (temp_x>Screen.width-220) 
			{
				temp_x=200;
				temp_y+=btnheight+20;
			}
		}
		}
		
		if (exportPanelMode=="normal") GUI.TextArea(new Rect(200,200,Screen.width-260,Screen.height-300),finalstring);
		
		
		
		if (GUI.Button(new Rect(Screen.width-110,80,100,40),"Done"))
			showexport=false;
	}
	
	/// <summary>
	/// Builds one line per joint: its name, a flag word built from t, r and s, then for each key
	/// its frame number and the flagged values to three decimals. Frames come from the Blender
	/// Euler X curve's key times divided by frametime and rounded; the other curves are read at the
	/// same indices.
	/// </summary>
	public virtual string ExportAnimation()
	{
		string pstring=string.Empty;
		
	if (exportplatform=="Blender")
	{
		GameObject theobj=GetSelectedCharacterObject(charactername);
		
		// The Blender path lists only the joints inside the named character, in hierarchy order;
		// transforms without a JointScript are skipped.
		Component[] joints = theobj.GetComponentsInChildren(typeof(Transform));
		foreach (Transform t in joints)
		{ 
			JointScript j=(JointScript)t.GetComponent("JointScript");
			if (j)
				{
				pstring+=j.jointname+" ";
				if (j.exportTranslate) pstring+="t";
				if (j.exportRotation) pstring+="r";
				if (j.exportScale) pstring+="s";
				pstring+=" ";
				for(int T=0;T<j.blenderEulerX.keys.Length;T++)
				{
						float framenumber=(Mathf.Round(j.blenderEulerX.keys[T].time/frametime));
						pstring+=framenumber+" ";
						if (j.exportTranslate)
						{
							// Blender translation is written in Z, X, Y order.
							pstring+=ShowNumber(j.blenderTransZ[T].value,3)+" "+ShowNumber(j.blenderTransX[T].value,3)+" "+ShowNumber(j.blenderTransY[T].value,3)+" ";	
						}
						if (j.exportRotation)
						{
						pstring+=ShowNumber(j.blenderEulerX[T].value,3)+" "+ShowNumber(j.blenderEulerY[T].value,3)+" "+ShowNumber(j.blenderEulerZ[T].value,3)+" ";
						}
						if (j.exportScale)
						{
						pstring+=ShowNumber(j.scalexcurve[T].value,3)+" "+ShowNumber(j.scaleycurve[T].value,3)+" "+ShowNumber(j.scalezcurve[T].value,3)+" ";
						}
				}
				//Chop off the trailing space
				string newstring=pstring.Substring(0,pstring.Length-1);
				//Add a newline
				pstring=newstring+"\n";
				}
			
		}
		
		}
		
		// The Maya path lists every Joint-tagged object in the scene, whatever character it
		// belongs to.
		if (exportplatform=="Maya")
	{
		
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript j=(JointScript)gobj.GetComponent("JointScript");
				pstring+=j.jointname+" ";
				
				if (j.exportTranslate) pstring+="t";
				if (j.exportRotation) pstring+="r";
				if (j.exportScale) pstring+="s";
				pstring+=" ";
				
				for(int T=0;T<j.blenderEulerX.keys.Length;T++)
				{
						float framenumber=(Mathf.Round(j.blenderEulerX.keys[T].time/frametime));
						pstring+=framenumber+" ";
						if (j.exportTranslate)
						{
							//Must invert Z
							pstring+=ShowNumber(-j.blenderTransX[T].value,3)+" "+ShowNumber(-j.blenderTransY[T].value,3)+" "+ShowNumber(-j.blenderTransZ[T].value,3)+" ";	
						}
						if (j.exportRotation)
						{
						pstring+=ShowNumber(j.mayaRotX[T].value,3)+" "+ShowNumber(-j.mayaRotY[T].value,3)+" "+ShowNumber(j.mayaRotZ[T].value,3)+" ";
						}
						if (j.exportScale)
						{
						pstring+=ShowNumber(j.scalexcurve[T].value,3)+" "+ShowNumber(j.scaleycurve[T].value,3)+" "+ShowNumber(j.scalezcurve[T].value,3)+" ";
						}
				}
		//Chop off the trailing space
		string newstring=pstring.Substring(0,pstring.Length-1);
		//Add a newline
		pstring=newstring+"\n";
		}
		
		}
		
		// This platform returns only a fixed message instead of key data.
		if (exportplatform=="Lightwave")
	{
		pstring="Lightwave plugin coming soon!";
		}
		
		return pstring;
	}
	
	/// <summary>
	/// Five-page tutorial. The page number survives closing, so reopening returns to the last page
	/// viewed. Back and Next are drawn only on pages that have a neighbour; Done closes and reopens
	/// the main menu.
	/// </summary>
	public virtual void ShowTutorials()
	{
		showMainMenuCount=0;
		// The tutorial font skin is used only on large screens; the method ends by setting the
		// default skin back.
		if (Screen.height>1024) GUI.skin=tutorialfontskin;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),panel_bg);		
		
		Texture tutorial_texture=null;
		
		if (tutorialpage==1)
		{
			GUI.Label(new Rect(Screen.width/2-150,Screen.height/2-200,400,300),"For the latest News, Tutorials, Plugins, and Sample Scenes go to\n\n http://animtool.example/touchanimator");
			// Opens the tutorial site in the external browser.
			if (GUI.Button(new Rect(Screen.width/2-100,Screen.height/2,300,35),"Go to Tutorial Website"))
				Application.OpenURL("http://animtool.example/Touchanimator.html");
			
		}
		
		if (tutorialpage==2)
		{
			tutorial_texture=tutorial_screen1;
			GUI.Label(new Rect(Screen.width/2-50,20,300,40),"SELECTING AND MANIPULATING OBJECTS");
			GUI.Label(new Rect(20,100,Screen.width-20,700),"To select an object simply tap on a part of the object.\nYou will see the name of the selected object at the top of the screen.\nWhen you select an object part you will see a halo around the selected object part.\nSome object parts can both Rotate and Translate.\nTo switch between Rotate and Translate modes tap the button in the lower right corner.\nDrag with one finger to move on the X and Y axis.\nDrag left,right with two fingers to move on the Z axis.");
			GUI.DrawTexture(new Rect(Screen.width/2-100,Screen.height/2,256,256),tutorial_texture);

		}
		
		if (tutorialpage==3)
		{
			tutorial_texture=tutorial_screen2;
			GUI.Label(new Rect(Screen.width/2-50,20,300,40),"MOVING THE CAMERA");
			GUI.Label(new Rect(20,100,Screen.width-20,700),"To move the camera tap the button in the lower right corner to switch between Select and Camera mode.\nDrag left or right with one finger to Orbit the camera.\nDrag with two fingers to Slide the camera around the scene.\nDrag up or down with three fingers to move the camera up or down.");
			GUI.DrawTexture(new Rect(Screen.width/2-100,Screen.height/2,256,256),tutorial_texture);
		}
		
		if (tutorialpage==4)
		{
			tutorial_texture=tutorial_screen3;
			GUI.Label(new Rect(Screen.width/2-50,20,300,40),"USING THE TIMELINE");
			GUI.Label(new Rect(20,100,Screen.width-20,700),"At the bottom of the screen is the Timeline. Drag your finger across the Timeline to move to a new frame in time.\nOnce you have built some animation by posing your character at specific times, you can tap the large Play/Pause button to preview your animation.\nIn the center of the timeline is a display that shows the current frame and max number of frames.\nYou can go to a specific time by tapping on the  “Go To” button.\nIf you want to change the length of the animation tap on the “Max Frames” button.");
			GUI.DrawTexture(new Rect(Screen.width/2-200,Screen.height/2-150,512,512),tutorial_texture);
		}
		
		if (tutorialpage==5)
		{
			tutorial_texture=tutorial_screen5;
			GUI.Label(new Rect(Screen.width/2-50,20,300,40),"UTILITIES");
			GUI.Label(new Rect(20,50,Screen.width-20,700),"From the Main Menu panel you can access several special features.\nThe Dopesheet brings up a spreadsheet view of your animation.\nFrom here you can Move or Delete groups of keyframes.\nThe Quickselect button brings up a graphic that lets you easily\n select a character part even if it is not visible.");
			GUI.DrawTexture(new Rect(Screen.width/2-200,Screen.height/2-160,400,350),tutorial_texture);
		}
		
		if (GUI.Button(new Rect(Screen.width/2,Screen.height-100,100,40),"Done"))
		{
			showtutorial=false;
			showMainMenuCount=1;
		}
		
		float tempbtny=Screen.height-150;
		// && short-circuits, so on other pages this Next button is neither drawn nor clickable.
		if ((tutorialpage==1)&& (GUI.Button(new Rect((Screen.width/2)+300,tempbtny,100,40),"Next")))
			tutorialpage=2;
		
		if (tutorialpage==2)
			{
			if (GUI.Button(new Rect((Screen.width/2)-300,tempbtny,100,40),"Back"))
				tutorialpage=1;
			if (GUI.Button(new Rect((Screen.width/2)+300,tempbtny,100,40),"Next"))
				tutorialpage=3;
			}
			
		if (tutorialpage==3)
		{
			if (GUI.Button(new Rect((Screen.width/2)-300,tempbtny,100,40),"Back"))
				tutorialpage=2;
			if (GUI.Button(new Rect((Screen.width/2)+300,tempbtny,100,40),"Next"))
				tutorialpage=4;
		}
		
		if (tutorialpage==4)
		{
			if (GUI.Button(new Rect((Screen.width/2)-300,tempbtny,100,40),"Back"))
				tutorialpage=3;
			if (GUI.Button(new Rect((Screen.width/2)+300,tempbtny,100,40),"Next"))
				tutorialpage=5;
		}
			
		if ((tutorialpage==5)&& (GUI.Button(new Rect((Screen.width/2)-300,tempbtny,100,40),"Back")))
			tutorialpage=4;
			
		 GUI.skin=myskin;
		}	
	
	/// <summary>
	/// Rounds to decimalPlaces and pads with zeros. For 1.5 with 3 places, temp is 1000 and the
	/// text is "1.5"; the dot is at 1, so Substring(2) of "1000" adds "00", giving "1.500". A whole
	/// number such as 2 becomes "2.000".
	/// </summary>
	public virtual string ShowNumber(float number,int decimalPlaces)
	{
        float base_= 10f;
        int exponent;

        if(decimalPlaces == 0){
            exponent = 0;
        }else{
            exponent = decimalPlaces;
        }

        float temp = (Mathf.Pow(base_,exponent));
        // The inner rounding at two extra places comes before the rounding to the final places.
        string temp2 = (((Mathf.Round(Mathf.Round(number * temp * 100) / 100))/(temp))+"");
        return (temp2.IndexOf(".") < 0)
                     ? temp2+"."+(temp+"").Substring(1)
                     : temp2+(temp+"").Substring(temp2.Length - temp2.IndexOf("."));
	}
	
	/// <summary>
	/// Asks every joint in the scene to undo its last pose.
	/// </summary>
	public virtual void UndoPose()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
		    jscript.UndoPose();
		}
	}
	
	/// <summary>
	/// Copies the selected joint's proxy selector, proxy name and own name into the fields the
	/// translate/rotate button uses to switch selectedjoint.
	/// </summary>
	public virtual void GetProxyObjectInfo()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			if (jscript.jointname==selectedjoint)
			{
				selectproxycount=jscript.proxyselector;
				proxyobjectname=jscript.proxyobjectname;
				lastproxyobjectname=jscript.jointname;
			}
		    
		}
	}
	
	public virtual void DrawPath()
	{
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
			JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
			{
			// Matches the GameObject's name, not JointScript.jointname as the other lookups do.
			if (gobj.name==selectedjoint)
			{
				// Starts at key index 1, so the first translation key gets no ball. Each ball is
				// placed at the key's translation values as a world position and told its key
				// index and frame; key time 2.0 at frametime 0.5 is frame 4.
				for(int i=1;i<jscript.xtranscurve.keys.Length;i++)
				{
					//draw pathballs from xtranscurve
					
					float ballx=jscript.xtranscurve.keys[i].value;
					float bally=jscript.ytranscurve.keys[i].value; 	
					float ballz=jscript.ztranscurve.keys[i].value;
					Vector3 ballpos=new Vector3(ballx,bally,ballz);
					GameObject newpathball=(GameObject)GameObject.Instantiate(pathball,ballpos,Quaternion.identity);
					PathballScript pballscript=(PathballScript)newpathball.GetComponent("PathballScript");
					pballscript.keyframeindex=i;
					float keytime=Mathf.Round(jscript.xtranscurve.keys[i].time/frametime);
					pballscript.keyframe=(int)keytime;
				}
			}
			}
		    
		}
	}
	
	/// <summary>
	/// Destroys every object with the Pathball tag. The two methods below do the same for the
	/// Pathline and Keytick tags.
	/// </summary>
	public virtual void DestroyPathballs()
	{
		GameObject[] balls=null;
		balls=GameObject.FindGameObjectsWithTag("Pathball");
		foreach(GameObject ballobj in balls)
		{
			Destroy(ballobj);
		}
	}
	
	public virtual void DestroyPathlines()
	{
		GameObject[] lines=null;
		lines=GameObject.FindGameObjectsWithTag("Pathline");
		foreach(GameObject lineobj in lines)
		{
			Destroy(lineobj);
		}
	}
	
	public virtual void DestroyKeyticks()
	{
		GameObject[] ticks=null;
		ticks=GameObject.FindGameObjectsWithTag("Keytick");
		foreach(GameObject tickobj in ticks)
		{
			Destroy(tickobj);
		}
	}
	
	/// <summary>
	/// True when the camera's z is greater than the first Character-tagged object's z; only the z
	/// axis is compared.
	/// </summary>
	public virtual bool GetCameraAngleToCharacter()
	{
		bool isinfront=false;
		Transform mytrans=GameObject.FindWithTag("Character").transform;
		if (transform.position.z > mytrans.position.z) isinfront=true;
		return isinfront;
	}
	
	/// <summary>
	/// Turns on renderers of control joints chosen by name: the neck and tail joints when
	/// charactername is exactly "Dragon IK", otherwise the four hand and foot IK joints.
	/// </summary>
	public virtual void ShowControlObjects()
	{
		if (charactername=="Dragon IK")
		{
		string[] listOfKeepers={"Neck1","Neck2","Neck3","Neck4","Neck5","Tail1","Tail2","Tail3","Tail4","Tail5"};
		
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
	
		for (int k=0;k<listOfKeepers.Length;k++)
			if (jscript.jointname==listOfKeepers[k]) 
			{
				Debug.Log("Found");
				gobj.renderer.enabled=true;
			}
		}
		}
		else
		{
		string[] listOfIK={"FootIK_L","FootIK_R","HandIK_L","HandIK_R"};
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
	
		for (int k=0;k<listOfIK.Length;k++)
			if (jscript.jointname==listOfIK[k]) 
			{
				Debug.Log("Found");
				gobj.renderer.enabled=true;
			}
		}
		}
	}
	
	/// <summary>
	/// Mirror of ShowControlObjects, turning the same named renderers off; StartRender calls it so
	/// control shapes stay out of the render.
	/// </summary>
	public virtual void HideControlObjects()
	{
		if (charactername=="Dragon IK")
		{
		string[] listOfKeepers={"Neck1","Neck2","Neck3","Neck4","Neck5","Tail1","Tail2","Tail3","Tail4","Tail5"};
		
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
	
		for (int k=0;k<listOfKeepers.Length;k++)
			if (jscript.jointname==listOfKeepers[k]) 
			{
				Debug.Log("Found");
				gobj.renderer.enabled=false;
			}
		}
		}
		else
		{
		string[] listOfIK={"FootIK_L","FootIK_R","HandIK_L","HandIK_R"};
		GameObject[] joints=null;
		joints=GameObject.FindGameObjectsWithTag("Joint");
		foreach(GameObject gobj in joints)
		{
		JointScript jscript=(JointScript)gobj.GetComponent("JointScript");
	
		for (int k=0;k<listOfIK.Length;k++)
			if (jscript.jointname==listOfIK[k]) 
			{
				Debug.Log("Found");
				gobj.renderer.enabled=false;
			}
		}
		}
	}
	
	/// <summary>
	/// Destroys every prop currently marked selected.
	/// </summary>
	public virtual void DeleteProp()
	{
		Debug.Log("DELETE SELECTED PROP");
		GameObject[] props=null;
		props=GameObject.FindGameObjectsWithTag("Prop");
		foreach(GameObject propobj in props)
		{
		PropScript pscript=(PropScript)propobj.GetComponent("PropScript");
		if (pscript.selected) Destroy(propobj);
		}
	}
	
	public virtual void ParentProp()
	{
	
	}
	
	/// <summary>
	/// Detaches every selected prop that is parented by clearing its flag and parent reference.
	/// </summary>
	public virtual void UnparentProp()
	{
		GameObject[] props=null;
		props=GameObject.FindGameObjectsWithTag("Prop");
		foreach(GameObject propobj in props)
		{
		PropScript pscript=(PropScript)propobj.GetComponent("PropScript");
		if ((pscript.selected) && (pscript.parented))
			{
				pscript.parented=false;
				pscript.parentobj=null;
			}
		}
	}
	

	
	/// <summary>
	/// Returns the last character whose name matches, or null. On a match it also makes that name
	/// current.
	/// </summary>
	public virtual GameObject GetCharacterNamed(string cname)
	{
		GameObject character=null;
		
		GameObject[] chars=null;
		chars=GameObject.FindGameObjectsWithTag("Character");
		foreach(GameObject cobj in chars)
		{
		CharacterScript cscript=(CharacterScript)cobj.GetComponent("CharacterScript");
		if (cscript.charactername==cname)
		{
			charactername=cscript.charactername;
			character=cobj;
		}
		}
		return character;
	}
	
	/// <summary>
	/// Marks every character with the name as selected and makes the name current; characters with
	/// other names keep their selected state.
	/// </summary>
	public virtual void SelectCharacterNamed(string cname)
	{
		GameObject[] chars=null;
		chars=GameObject.FindGameObjectsWithTag("Character");
		foreach(GameObject cobj in chars)
		{
		CharacterScript cscript=(CharacterScript)cobj.GetComponent("CharacterScript");
		if (cscript.charactername==cname)
		{
			charactername=cscript.charactername;
			cscript.selected=true;
		}
		}
	}
	
	/// <summary>
	/// Like GetCharacterNamed but with no side effect on charactername; null when nothing matches.
	/// </summary>
	public virtual GameObject GetSelectedCharacterObject(string cname)
	{
		GameObject character=null;
		
		GameObject[] chars=null;
		chars=GameObject.FindGameObjectsWithTag("Character");
		foreach(GameObject cobj in chars)
		{
		CharacterScript cscript=(CharacterScript)cobj.GetComponent("CharacterScript");
		if (cscript.charactername==cname)
			character=cobj;
		}
		return character;
	}
	
	/// <summary>
	/// rendering blanks the GUI, control objects are hidden, and playback starts from frame 0.
	/// Update calls StopRender when playback first wraps past maxframes.
	/// </summary>
	public virtual void StartRender()
	{
		rendering=true;
		HideControlObjects();
		playmode="Playing";
		frame=0;
		playtime=0;
	}	
	
	/// <summary>
	/// Brings the GUI and control objects back and stops playback at frame 0.
	/// </summary>
	public virtual void StopRender()
	{
		rendering=false;
		ShowControlObjects();
		playmode="Normal";
		frame=0;
		playtime=0;
	}
	
}
