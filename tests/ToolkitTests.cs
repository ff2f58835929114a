/*
 * Covers the toolkit helpers: the SaveWrapper prefs store, the EncodedInt value type, DevConsole's
 * buffered and filtered log view, and MergeMesh combining child meshes by material name. It also
 * checks the platform flags and URL opener as this build sets them, and filling a Unity IAP
 * ConfigurationBuilder from a product catalog. Tests set engine fields such as Screen, Input and
 * Application.persistentDataPath directly, then inspect text, meshes, lists or logged messages.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ToolkitTests : EngineTest
{
	[Fact]
	public void SaveWrapperKeepsIntsFloatsAndStringsForTheNextRun()
	{
		SaveWrapper.SetInt("missions", 12);
		SaveWrapper.SetFloat("volume", 0.25f);
		SaveWrapper.SetString("name", "Red Baron");
		SaveWrapper.SetString("gone", "x");
		// The key is removed before saving, so it must be absent after the reload.
		SaveWrapper.DeleteKey("gone");
		SaveWrapper.Save();

		// A new run reads the prefs back from the disk.
		Application.persistentDataPath = dataPath + "-other";
		PlayerPrefs.HasKey("missions");
		Application.persistentDataPath = dataPath;

		Assert.Equal(12, SaveWrapper.GetInt("missions"));
		Assert.Equal(0.25f, SaveWrapper.GetFloat("volume"));
		Assert.Equal("Red Baron", SaveWrapper.GetString("name"));
		Assert.True(SaveWrapper.HasKey("name"));
		Assert.False(SaveWrapper.HasKey("gone"));
		// Missing keys return the caller's default, for ints, floats and strings alike.
		Assert.Equal(-1, SaveWrapper.GetInt("gone", -1));
		Assert.Equal(2f, SaveWrapper.GetFloat("gone", 2f));
		Assert.Equal("none", SaveWrapper.GetString("gone", "none"));
	}

	[Fact]
	public void EncodedIntHoldsItsValueLikeAnInt()
	{
		// An int converts implicitly, and EncodedInt compares with ints from either side.
		EncodedInt e = 5;
		Assert.True(e == 5 && 5 == e && !(e != 5));
		EncodedInt copy = e;
		// Assignment copies the value: changing e leaves copy at 5.
		e.setValue(7);
		Assert.Equal(7, e.getValue());
		Assert.Equal(5, copy.getValue());
		Assert.Equal("7", e.ToString());
		Assert.Equal("007", e.ToString("000"));
		Assert.True(e.Equals((EncodedInt)7));
		// Equals is true only for another EncodedInt, not for a boxed int of the same value.
		Assert.False(e.Equals((object)7));
		// The hash is the plain value.
		Assert.Equal(7, e.GetHashCode());
		Assert.Equal(0, default(EncodedInt).getValue());
	}

	DevConsole Console(Text text, params string[] prefixes)
	{
		GameObject g = new GameObject("DevConsole");
		// Kept inactive so textUI and the prefixes are set before DevConsole wakes; the frame lets
		// it start.
		g.SetActive(false);
		DevConsole c = g.AddComponent<DevConsole>();
		c.textUI = text;
		c.filterLogPrefixes = prefixes;
		g.SetActive(true);
		Engine.Frame();
		return c;
	}

	static Text ConsoleText()
	{
		GameObject canvas = new GameObject("Canvas");
		GameObject g = new GameObject("Text");
		g.transform.parent = canvas.transform;
		Text t = g.AddComponent<Text>();
		t.fontSize = 10;
		return t;
	}

	[Fact]
	public void DevConsoleBuffersFiltersWrapsAndClips()
	{
		// 10 px glyphs are 5 px wide: 20 letters a line, 5 lines a screen.
		Screen.width = 100;
		Screen.height = 50;
		Screen.dpi = 0;
		// Logged before any console exists, yet it shows once the console starts, so messages are
		// buffered.
		DevConsole.Log("[net] early");
		Text text = ConsoleText();
		// The prefix "[NET]" matches "[net]", so filtering ignores case.
		Console(text, "[NET]");
		Assert.Equal("[net] early\n", text.text);

		// Lines without a listed prefix are dropped.
		DevConsole.Log("ignored");
		// At 20 letters a line, "[net] one two three" (19 letters) fills the first line; the wrap
		// keeps the space, so the second line starts with " four five".
		DevConsole.Log("[net] one two three four five");
		Assert.Equal("[net] early\n[net] one two three\n four five\n", text.text);

		// Once the screen fills, the oldest line, "[net] early", is dropped first.
		DevConsole.Log("[net] 3");
		DevConsole.Log("[net] 4");
		Assert.Equal("[net] one two three\n four five\n[net] 3\n[net] 4\n", text.text);
	}

	static MeshRenderer Part(string name, Transform parent, Mesh mesh, string material, Vector3 scale)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localScale = scale;
		g.AddComponent<MeshFilter>().sharedMesh = mesh;
		MeshRenderer r = g.AddComponent<MeshRenderer>();
		// A shaderless material only carries a name, which is what the merge groups submeshes by.
		r.sharedMaterial = new Material((Shader)null) { name = material };
		return r;
	}

	[Fact]
	public void MergeMeshMergesChildrenIntoOneSubmeshPerMaterialName()
	{
		Mesh tri = new Mesh();
		tri.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) };
		tri.normals = new[] { Vector3.back, Vector3.back, Vector3.back };
		tri.tangents = new[] { new Vector4(1, 0, 0, -1), new Vector4(1, 0, 0, -1), new Vector4(1, 0, 0, -1) };
		tri.uv = new Vector2[3];
		tri.triangles = new[] { 0, 1, 2 };

		GameObject plane = new GameObject("Plane");
		plane.SetActive(false);
		plane.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		plane.AddComponent<MergeMesh>().mergeOnStart = true;
		MeshRenderer wing = Part("Wing", plane.transform, tri, "metal", Vector3.one);
		// Mirrored by a negative x scale, this triangle's winding comes out reversed (3, 5, 4),
		// and its second vertex lands at (-1, 0, 0).
		MeshRenderer mirrored = Part("-", plane.transform, tri, "metal", new Vector3(-1, 1, 1));
		MeshRenderer glass = Part("Cockpit", plane.transform, tri, "glass", Vector3.one);
		glass.transform.localRotation = Quaternion.Euler(0, 90, 0);
		// The part named "x" and the inactive part must stay out, so only nine vertices and two
		// materials result.
		Part("x", plane.transform, tri, "skip", Vector3.one);
		Part("Hidden", plane.transform, tri, "skip", Vector3.one).gameObject.SetActive(false);
		// Moving the parent doesn't shift merged vertices; they stay in the parent's local space.
		plane.transform.position = new Vector3(10, 0, 0);
		plane.SetActive(true);
		Engine.Frame();

		Mesh m = plane.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(new[] { "metal", "glass" }, plane.GetComponent<MeshRenderer>().sharedMaterials.Select(x => x.name));
		Assert.Equal(2, m.subMeshCount);
		Assert.Equal(new[] { 0, 1, 2, 3, 5, 4 }, m.GetTriangles(0));
		Assert.Equal(new[] { 6, 7, 8 }, m.GetTriangles(1));
		Assert.Equal(new Vector3(-1, 0, 0), m.vertices[4]);
		// A turned part's tangents turn with its normals.
		Vector3 n = m.normals[6];
		Vector4 t = m.tangents[6];
		// Turning 90 degrees about y takes normal (0, 0, -1) to (-1, 0, 0) and tangent (1, 0, 0)
		// to (0, 0, -1), keeping w at -1.
		Assert.Equal(new[] { -1f, 0, 0, 0, 0, -1, -1 }, new[] { n.x, n.y, n.z, t.x, t.y, t.z, t.w }.Select(f => (float)System.Math.Round(f, 4)));
		// Merged parts have their own renderers turned off.
		Assert.False(wing.enabled || mirrored.enabled || glass.enabled);
	}

	[Fact]
	public void OpenUrlPlatformAndSteamAsBuiltHere()
	{
		Application.openedURLs.Clear();
		OpenUrl.Open("");
		OpenUrl.Open("https://example.com/game");
		// The empty URL is not opened.
		Assert.Equal(new[] { "https://example.com/game" }, Application.openedURLs);

		// This build reports only the Google platform.
		Assert.False(Platform.mobile || Platform.steam || Platform.editor || Platform.console || Platform.keyboardAvailable);
		Assert.True(Platform.google);
		Assert.Equal("GOOGLE", Platform.GetPlatformID());
		Assert.Equal(Input.mousePresent, Platform.mouseAvailable);
		Assert.Equal("\u00A0", Platform.str0xA0);
		Assert.False(SaveWrapper.IsUseWrapper());

		Assert.False(SteamManager.Initialized);
	}

	[Fact]
	public void IAPConfigurationFillsTheBuilderFromTheCatalog()
	{
		ProductCatalog catalog = new ProductCatalog();
		ProductCatalogItem gold = new ProductCatalogItem { id = "100.gold.coins", type = ProductType.Consumable };
		gold.allStoreIDs.Add(new StoreID("AppleAppStore", "gold_ios"));
		gold.Payouts = new[] { new PayoutDefinition("Currency", "gold", 100, "") };
		catalog.allProducts.Add(gold);
		catalog.allProducts.Add(new ProductCatalogItem { id = "premium", type = ProductType.NonConsumable });
		// A catalog item with an empty id is skipped.
		catalog.allProducts.Add(new ProductCatalogItem { id = "" });
		ConfigurationBuilder builder = new ConfigurationBuilder();

		IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, catalog);

		Assert.Equal(new[] { "100.gold.coins", "premium" }, builder.products.Select(p => p.id));
		Assert.Equal("gold_ios", builder.products[0].storeIDs.idByStore["AppleAppStore"]);
		PayoutDefinition payout = Assert.Single(builder.products[0].payouts);
		// Payouts are copied into new objects that keep the subtype and quantity.
		Assert.NotSame(gold.Payouts[0], payout);
		Assert.Equal(("gold", 100.0), (payout.subtype, payout.quantity));
		// A product without store ids gets null storeIDs and an empty payout list.
		Assert.Null(builder.products[1].storeIDs);
		Assert.Empty(builder.products[1].payouts);
		Assert.Equal(ProductType.NonConsumable, builder.products[1].type);

		DemoInventory inventory = Make<DemoInventory>();
		inventory.Fulfill("100.gold.coins");
		inventory.Fulfill("premium");
		// Fulfill logs a message per product, quoting any id it doesn't recognise.
		Assert.Equal(new[] { "You Got Money!", "Unrecognized productId \"premium\"" }, Debug.messages.Select(x => x.Value).ToArray());
	}
}
