// Stand-in for Unity's immediate-mode GUI bits (UnityEngine): GUI.DrawTexture draws nothing; TextEditor.Copy puts its text in GUIUtility.systemCopyBuffer.
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Kept in memory only, where Unity's version reads and writes the operating system
		/// clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}

	public class TextEditor
	{
		public GUIContent content = new GUIContent("");
		public void OnFocus() { }
		public void Copy() { GUIUtility.systemCopyBuffer = content != null ? content.text : ""; }
	}
}
