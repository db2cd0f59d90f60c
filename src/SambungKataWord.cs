/// <summary>
/// Holds the Indonesian notice strings assigned to notif when an answer is rejected;
/// WORD_KALAH_ULANG is a prefix followed by the repeated word.
/// </summary>
public class SambungKataWord
{
    public const string WORD_KALAH_BAKU = "Harus Kata Dasar & Baku";
    public const string WORD_KALAH_NO_ANSWER = "Silakan input jawaban";
    public const string WORD_KALAH_ULANG = "Mengulang Kata ";
    public const string WORD_KALAH_HABIS = "Waktu Habis";
    public const string WORD_KALAH_LANGKAH = "Bung Kata Mati Langkah";
    public const string WORD_TEMEN_KALAH_LANGKAH = "Musuh Mati Langkah";
}
