/*
 * Exercises importing an OBJ prop with a texture and importing audio from a URL, both typed into
 * on-screen text fields with paths from the test data folder. Import taps the two fields, types a
 * path into each, presses Import and runs a frame so the result is drawn.
 */
using UnityEngine;
using Xunit;

public class MediaTests : Drive
{
	const string Err = "There was en error loading the OBJ\n file from the URL.";

	void Import(string obj)
	{
		Run("click Add Prop", "click Import from Web", "tap 500 337", "type " + Data(obj), "tap 500 417", "type " + Data("tex.png"), "click Import", "frames");
	}

	[Fact]
	public void ImportObjBuildsOneTexturedPropPerObject()
	{
		Import("two.obj");
		Material m = Obj("ObjImporter").GetComponent<ObjImportTest>().defaultMaterial;
		Assert.Equal(3, m.mainTexture.width);
		foreach (string n in new[] { "Obj: A", "Obj: B" })
		{
			GameObject o = Obj(n);
			Assert.Equal("Prop", o.tag);
			Assert.True(o.GetComponent<PropScript>().selected);
			Assert.Same(m, o.renderer.material);
			Assert.Equal(3, o.GetComponent<MeshFilter>().mesh.triangles.Length);
		}
		Assert.DoesNotContain("Import", Shown);
		Run("click Add Prop", "click Import from Web", "frames", "click Cancel", "frames");
		Assert.DoesNotContain("Import", Shown);
	}

	[Fact]
	public void ObjImportErrorsShowThePanel()
	{
		Import("none.obj");
		Assert.Contains(Err, Shown);
		Run("click OK", "frames");
		Assert.DoesNotContain(Err, Shown);
		// A bad face stops the import partway: the first object is built and the second is not,
		// and the error panel still shows.
		Import("badface.obj");
		Assert.Contains(Err, Shown);
		Assert.NotNull(Obj("Obj: A"));
		Assert.Null(Obj("Obj: B"));
	}

	[Fact]
	public void AudioFromUrlScrubsAndPlays()
	{
		string url = Data("tone.wav");
		Run("click Audio from URL", "tap 300 377", "type " + url, "click Import from Web", "frames");
		AudioSource a = Camera.main.audio;
		Assert.Equal(url, Gui.theaudio.name);
		Assert.Same(Gui.theaudio, a.clip);
		Run("click Scrub Audio Off", "frames");
		Assert.Contains("Scrub Audio On", Shown);
		Run("drag 300 1000 400 1000");
		Assert.True(a.isPlaying);
		// Scrubbing starts the clip at the timeline's play time, and the clip stops within five
		// frames of the drag ending.
		Assert.Equal(Gui.playtime, a.time);
		Run("frames 5");
		Assert.False(a.isPlaying);
		Run("click play_btn");
		Assert.True(a.isPlaying && a.loop);
	}
}
