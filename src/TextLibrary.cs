/*
 * Keeps static string tables, one array per language; Initialize points texts at one of them
 * according to GameManager.LANGUAGE, and GetString then looks ids up by position. The TEXT_ ids
 * are plain indices, so every language array must keep the same order and the same 25 entries: 0
 * to 13 for interface texts, 14 for the word Boss and 15 to 24 for the ten boss titles.
 */
using UnityEngine;
using System;

/// <summary>
/// The game's texts in English, Spanish, French and Turkish; an id indexes the table that
/// Initialize picks for GameManager.LANGUAGE.
/// </summary>
[Serializable]
public class TextLibrary : MonoBehaviour
{
	[NonSerialized]
	public static int TEXT_PLAY = 0;
	[NonSerialized]
	public static int TEXT_CONTINUE = 1;
	[NonSerialized]
	public static int TEXT_SCORES = 2;
	[NonSerialized]
	public static int TEXT_LEVEL = 3;
	[NonSerialized]
	public static int TEXT_LOADING = 4;
	[NonSerialized]
	public static int TEXT_RETRY = 5;
	[NonSerialized]
	public static int TEXT_BACK_MENU = 6;
	[NonSerialized]
	public static int TEXT_GAME_OVER = 7;
	[NonSerialized]
	public static int TEXT_SAVE = 8;
	[NonSerialized]
	public static int TEXT_YES = 9;
	[NonSerialized]
	public static int TEXT_NO = 10;
	[NonSerialized]
	public static int TEXT_POST = 11;
	[NonSerialized]
	public static int TEXT_PERFECT = 12;
	[NonSerialized]
	public static int TEXT_DOUBLE = 13;
	/// <summary>
	/// The boss titles follow at TEXT_FIRST_BOSS_ID + bossLevel, bossLevel 1..10.
	/// </summary>
	[NonSerialized]
	public static int TEXT_FIRST_BOSS_ID = 14;

	/// <summary>
	/// Null until Initialize runs, so calling GetString before that throws a
	/// NullReferenceException.
	/// </summary>
	private static string[] texts;

	/// <summary>
	/// With TEXT_FIRST_BOSS_ID at 14, bossLevel 1 reads index 15, Captain Iron Fin here, and
	/// bossLevel 10 reads index 24, Grand Admiral Storm.
	/// </summary>
	private static string[] EN = new string[]{
		"Play", "Continue", "Scores", "Level", "Loading...", "Retry?", "Back to menu?", "Game over",
		"Save progress?", "Yes", "No", "Post your score?", "Perfect!", "Score x2", "Boss",
		"Captain Iron Fin", "The Grey Shark", "Admiral Deepwater", "The Twin Hunters",
		"Commodore Black Tide", "Baron of the Abyss", "The Silent Hull", "Marshal Kraken",
		"The Steel Leviathan", "Grand Admiral Storm"
	};

	/// <summary>
	/// Same order as EN, entry for entry, as are the French and Turkish tables.
	/// </summary>
	private static string[] ES = new string[]{
		"Jugar", "Continuar", "Puntuaciones", "Nivel", "Cargando...", "¿Reintentar?", "¿Volver al menú?", "Fin del juego",
		"¿Guardar progreso?", "Sí", "No", "¿Publicar tu puntuación?", "¡Perfecto!", "Puntos x2", "Jefe",
		"Capitán Aleta de Hierro", "El Tiburón Gris", "Almirante Aguas Profundas", "Los Cazadores Gemelos",
		"Comodoro Marea Negra", "Barón del Abismo", "El Casco Silencioso", "Mariscal Kraken",
		"El Leviatán de Acero", "Gran Almirante Tormenta"
	};

	private static string[] FR = new string[]{
		"Jouer", "Continuer", "Scores", "Niveau", "Chargement...", "Réessayer ?", "Retour au menu ?", "Partie terminée",
		"Sauvegarder la progression ?", "Oui", "Non", "Publier votre score ?", "Parfait !", "Score x2", "Boss",
		"Capitaine Aileron de Fer", "Le Requin Gris", "Amiral Eaux Profondes", "Les Chasseurs Jumeaux",
		"Commodore Marée Noire", "Baron des Abysses", "La Coque Silencieuse", "Maréchal Kraken",
		"Le Léviathan d'Acier", "Grand Amiral Tempête"
	};

	private static string[] TR = new string[]{
		"Oyna", "Devam", "Skorlar", "Seviye", "Yükleniyor...", "Tekrar dene?", "Menüye dön?", "Oyun bitti",
		"İlerleme kaydedilsin mi?", "Evet", "Hayır", "Skorunu paylaş?", "Mükemmel!", "Skor x2", "Patron",
		"Kaptan Demir Yüzgeç", "Gri Köpekbalığı", "Amiral Derinsu", "İkiz Avcılar",
		"Komodor Kara Gelgit", "Derinliklerin Baronu", "Sessiz Gövde", "Mareşal Kraken",
		"Çelik Leviatan", "Büyük Amiral Fırtına"
	};

	/// <summary>
	/// Any language other than es, fr and tr gets English.
	/// </summary>
	public static void Initialize()
	{
		// The comparison is exact and case-sensitive, so a code such as ES or es-ES falls through
		// to English.
		if (GameManager.LANGUAGE == "es")
			texts = ES;
		else if (GameManager.LANGUAGE == "fr")
			texts = FR;
		else if (GameManager.LANGUAGE == "tr")
			texts = TR;
		else
			texts = EN;
	}

	/// <summary>
	/// An id outside 0 to 24 throws IndexOutOfRangeException; there is no fallback text.
	/// </summary>
	public static string GetString(int id)
	{
		return texts[id];
	}
}
