using UnityEngine;

/// <summary>
/// Marks a character's root object: the name the GUI lists it under, and whether it is selected.
/// </summary>
[System.Serializable]
public class CharacterScript : MonoBehaviour
{
	public string charactername;
	public bool selected;
	
	/// <summary>
	/// Gives the character's object a unique name: its own name followed by the suffix, for
	/// example "amcharacter(Clone)" and "_Cartoon Character1".
	/// </summary>
	public virtual void RenameCharacter(string suffix)
	{
		gameObject.name = gameObject.name + suffix;
	}
	
	public virtual void Main ()
	{
	}
}
