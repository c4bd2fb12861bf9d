// Stand-in for the EZ GUI asset: only what the game's scripts and the start call.
using UnityEngine;

/// <summary>A text label. The art is blank: it keeps its text and how it would be drawn.</summary>
public class SpriteText : MonoBehaviour
{
	public Color color = Color.white;

	string mText = string.Empty;
	float mCharacterSize = 1.0f;
	float mCharacterSpacing = 1.0f;
	float mLineSpacing = 1.0f;
	bool mHidden;

	public string Text
	{
		get { return mText; }
		set { mText = value; }
	}

	public float CharacterSpacing
	{
		get { return mCharacterSpacing; }
		set { mCharacterSpacing = value; }
	}

	public void SetCharacterSize(float size) { mCharacterSize = size; }

	public void SetLineSpacing(float spacing) { mLineSpacing = spacing; }

	public void Hide(bool tf) { mHidden = tf; }

	public bool IsHidden() { return mHidden; }
}
