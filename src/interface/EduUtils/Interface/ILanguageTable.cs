/*
 * Looks up display text by a token string.
 */
namespace EduUtils.Interface {
	public interface ILanguageTable {
		string getText(string token);
	}
}
