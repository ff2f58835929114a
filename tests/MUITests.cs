/*
 * Tests the menu UI parts: sliders storing the pointer position in MUI_data, the sound player at
 * interface volume, the screen scaler, text area fitting and the screen keyboard. Tests set static
 * input such as MUI_Input.hitPointMUI, then send the messages the UI would send. Dispose resets
 * MUI_data.scale, which the scaler test changes.
 */
using UnityEngine;
using Xunit;

public class MUITests : EngineTest
{
	public override void Dispose()
	{
		MUI_data.scale = 1;
		base.Dispose();
	}

	// A slider 10 wide at x = 100 with its square; built inactive, as the scene holds it before it wakes.
	static T Slider<T>(eSlider val) where T : MonoBehaviour
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.SetActive(false);
		g.transform.position = new Vector3(100, 0, 0);
		g.transform.localScale = new Vector3(10, 10, 1);
		T s = g.AddComponent<T>();
		Transform square = new GameObject("Square").transform;
		// Both slider types share the field names square and val, so reflection lets one helper
		// set up either.
		s.GetType().GetField("square").SetValue(s, square);
		s.GetType().GetField("val").SetValue(s, val);
		g.SetActive(true);
		return s;
	}

	[Fact]
	public void SlidersStoreWhereThePointerIsInMUIData()
	{
		MUI_Slider sound = Slider<MUI_Slider>(eSlider.sound);
		// The square spans -0.4 to 0.4 of the slider, so its start at 0.4 means the stored value
		// is 1.
		Assert.Equal(new Vector3(0.4f, 0, -0.01f), sound.square.localPosition);
		MUI_Input.hitPointMUI = new Vector3(102, 0, 0);
		sound.SendMessage("Click");
		// A pointer at x 102 is 0.2 along the slider 10 wide at 100, so the value is 0.2 / 0.8 +
		// 0.5 = 0.75.
		Assert.Equal(0.75f, MUI_data.GetFloat(eSlider.sound), 4);
		Assert.Equal(0.2f, sound.square.localPosition.x, 4);
		MUI_Input.hitPointMUI = new Vector3(50, 0, 0);
		sound.SendMessage("MoveSlider");
		// A pointer far to the left clamps the value to 0.
		Assert.Equal(0f, MUI_data.GetFloat(eSlider.sound));

		MUI_SliderVertical music = Slider<MUI_SliderVertical>(eSlider.music);
		music.objectToCall = sound.gameObject;
		music.functionToCall = "SetVal";
		float old = -1, changed = -1;
		music.SetValChangedCallback((s, from, to) => { old = from; changed = to; });
		MUI_Input.hitPointMUI = new Vector3(0, -2, 0);
		// y -2 gives 0.25. The callback sees the value go from 1 to 0.25, and SetVal passes 0.25
		// on to the sound slider.
		music.SendMessage("Down");
		Assert.Equal(0.25f, MUI_data.GetFloat(eSlider.music), 4);
		Assert.Equal(1f, old);
		Assert.Equal(0.25f, changed, 4);
		Assert.Equal(0.25f, sound.GetVal(), 4);
		Assert.Equal(-0.2f, music.square.localPosition.y, 4);

		// With update on, a value stored elsewhere moves the square and stays.
		music.update = true;
		// With update on, a value written straight into MUI_data moves the square on the next
		// frame.
		MUI_data.SetFloat(eSlider.music, 0.75f);
		Engine.Frame();
		Assert.Equal(0.75f, MUI_data.GetFloat(eSlider.music), 4);
		Assert.Equal(0.2f, music.square.localPosition.y, 4);

		// With a custom value set, a click at the centre changes only the custom value to 0.5.
		// MUI_data keeps 0.75, and the next frame fires no callback.
		music.SetCustomVal(1);
		MUI_Input.hitPointMUI = new Vector3(0, 0, 0);
		music.SendMessage("Click");
		Assert.Equal(0.5f, music.GetCustomVal(), 4);
		Assert.Equal(0.75f, MUI_data.GetFloat(eSlider.music), 4);
		changed = -1;
		Engine.Frame();
		Assert.Equal(-1f, changed);
	}

	class PlaysInAwake : MonoBehaviour
	{
		void Awake() { MUI_Sound.Play(0); }
	}

	[Fact]
	public void SoundPlaysItsClipAtTheInterfaceVolume()
	{
		AudioClip click = new AudioClip { length = 1 };
		MUI_Sound.SoundParameters[] param = { new MUI_Sound.SoundParameters { clip = click, volume = 0.8f, pitch = 1.5f } };
		GameObject g = new GameObject("Sound");
		g.SetActive(false);
		AudioSource source = g.AddComponent<AudioSource>();
		g.AddComponent<MUI_Sound>().soundParam = param;
		g.SetActive(true);
		GameObject copy = Object.Instantiate(g);
		Engine.Frame();
		// The instantiated copy is destroyed, so only the first sound player remains.
		Assert.True(copy == null);

		MUI_data.SetFloat(eSlider.volumeInterface, 0.05f);
		MUI_Sound.Play(0);
		Assert.False(source.isPlaying);
		MUI_data.SetFloat(eSlider.volumeInterface, 0.5f);
		// Index 1 lies outside the one-entry parameter list and plays nothing.
		MUI_Sound.Play(1);
		Assert.False(source.isPlaying);
		MUI_Sound.Play(0);
		Assert.True(source.isPlaying);
		// Volume is the clip's 0.8 times the interface volume of 0.5, which is 0.4.
		Assert.Equal((click, 0.4f, 1.5f), (source.clip, source.volume, source.pitch));

		// Played from an Awake that runs before the sound's own: it plays, and the sound stays.
		Object.Destroy(g);
		Engine.Frame();
		GameObject early = new GameObject("EarlySound");
		early.SetActive(false);
		early.AddComponent<PlaysInAwake>();
		source = early.AddComponent<AudioSource>();
		early.AddComponent<MUI_Sound>().soundParam = param;
		early.SetActive(true);
		Engine.Frame();
		Assert.True(early != null && source.isPlaying);
	}

	[Theory]
	[InlineData(2048, 264, true, 0.6f)]
	[InlineData(1080, 480, false, 1f)]
	public void ScalerShrinksTheUIOnTallScreens(int height, float dpi, bool onAwake, float scale)
	{
		MUI_data.scale = 1;
		Screen.height = height;
		Screen.dpi = dpi;
		GameObject g = new GameObject("UI");
		g.SetActive(false);
		g.transform.localScale = new Vector3(2, 2, 2);
		g.AddComponent<MUI_setup_Scaler>().updateOnAwake = onAwake;
		g.SetActive(true);
		Engine.Frame();
		// The scaler multiplies the object's own scale of 2 by the UI scale it finds.
		Assert.Equal(scale, MUI_data.scale, 4);
		Assert.Equal(2 * scale, g.transform.localScale.x, 4);
	}

	[Fact]
	public void TextAreaShrinksItsTextToTheArea()
	{
		GameObject g = new GameObject("Text");
		TextMesh tm = g.AddComponent<TextMesh>();
		tm.characterSize = 0.1f;
		tm.text = "abcdefghijklmnopqrst";
		g.AddComponent<MeshRenderer>();
		g.AddComponent<MUI_setup_TextArea>();
		Engine.Run(2);
		Assert.Equal(1f, g.transform.localScale.x);
		Engine.Frame();
		// Scale stays 1 for two frames; on the third frame the long line is shrunk to 0.9 / 1.3.
		Assert.Equal(0.9f / 1.3f, g.transform.localScale.x, 4);

		// A width of 2.6 fits the line at full scale once TextChanged is sent.
		g.SendMessage("SetWidth", 2.6f);
		g.SendMessage("TextChanged");
		Engine.Run(3);
		Assert.Equal(1f, g.transform.localScale.x, 4);
		tm.text = "a\nb\nc\nd\ne\nf\ng\nh\ni\nj";
		g.SendMessage("TextChanged");
		Engine.Run(3);
		// Ten lines exceed the height, which shrinks the vertical scale to 1 / 1.3.
		Assert.Equal(1f / 1.3f, g.transform.localScale.y, 4);
	}

	[Fact]
	public void ScreenKeyboardTypesIntoTheFieldAndGivesTheScreenBack()
	{
		GameObject screen = new GameObject("LoginScreen");
		MUI_InputText field = new GameObject("Password", typeof(TextMesh)).AddComponent<MUI_InputText>();
		field.transform.parent = screen.transform;
		field.passwordInput = true;
		TextMesh label = new GameObject("Label", typeof(TextMesh)).GetComponent<TextMesh>();
		label.text = "Password";

		GameObject k = new GameObject("ScreenKeyboard");
		k.SetActive(false);
		MUI_ScreenKeyboard keyboard = k.AddComponent<MUI_ScreenKeyboard>();
		keyboard.labelText = new GameObject("KeyboardLabel", typeof(TextMesh)).GetComponent<TextMesh>();
		keyboard.inputText = new GameObject("KeyboardInput", typeof(TextMesh)).GetComponent<TextMesh>();

		MUI_Show_ScreenKeyboard show = new GameObject("ShowKeyboard").AddComponent<MUI_Show_ScreenKeyboard>();
		show.keyboard = keyboard;
		show.inputField = field;
		show.inputLabel = label;
		show.hideScreen = screen;
		field.SendMessage("Click");
		show.SendMessage("Click");
		Assert.True(k.activeSelf);
		Assert.False(screen.activeSelf);
		Assert.Equal("Password", keyboard.labelText.text);

		// "\b" deletes the last character: a, b, delete, c gives "ac", which the password field
		// masks as "**".
		foreach (string key in new[] { "a", "b", "\b", "c" })
			k.SendMessage("Type", key);
		Assert.Equal("ac", field.text);
		Assert.Equal("**", keyboard.inputText.text);
		// Close hides the keyboard, shows the hidden screen again and leaves the masked text in
		// the field's mesh.
		k.SendMessage("Close");
		Assert.False(k.activeSelf);
		Assert.True(screen.activeSelf);
		Assert.Equal("**", field.textMesh.text);
	}
}
