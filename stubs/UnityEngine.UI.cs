// Stand-in for the engine's UI: the label's text and the images' sprites.
namespace UnityEngine.UI;

public class Text : Behaviour { public string text; }
public class Image : Behaviour { public Sprite sprite; }
