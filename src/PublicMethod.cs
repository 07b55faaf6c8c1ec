/// <summary>
/// Helpers shared by every scene.
/// </summary>
public static class PublicMethod {
	// 文字列連結（URL 生成用）
	public static string StringBuild(params object[] parts) {
		return string.Concat(parts);
	}
}
