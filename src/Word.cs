/// <summary>
/// One word of a chain: the base word, the piece the next word has to start with, and the
/// meaning as shown. Two words are the same word when their base words are, so List.Contains
/// (Tracker.AllWords) tells a new word from one already kept.
/// </summary>
public class Word
{
	public string baseWord;
	public string lastPiece;
	public string meaning;

	public Word(string baseWord, string lastPiece, string meaning)
	{
		this.baseWord  = baseWord;
		this.lastPiece = lastPiece;
		this.meaning   = meaning;
	}

	public override bool Equals(object obj)
	{
		Word other = obj as Word;
		return other != null && other.baseWord == baseWord;
	}

	public override int GetHashCode()
	{
		return baseWord == null ? 0 : baseWord.GetHashCode();
	}
}
