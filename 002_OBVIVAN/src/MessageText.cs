/*
 * A ScriptableObject asset holding a message's title and body text.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MessageText", menuName = "Custom/MessageTextAsset", order = 1)]
public class MessageText : ScriptableObject
{
	public string title;
	[TextArea (8, 3)]
	public string text;
}
