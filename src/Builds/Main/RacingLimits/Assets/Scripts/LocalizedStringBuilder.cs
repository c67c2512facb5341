/*
 * Supplies on-screen text in eight languages, choosing the wording from the integer
 * PlayerData.Instance.Language each time a method runs. Each public method tests that value
 * against 0 to 7 in an if/else-if chain and returns the literal or assembled string of the
 * matching branch, or string.Empty when none matches. Nothing is cached, so a language change
 * shows up on the next call. Methods with parameters place caller values where each language's
 * word order needs them, some wrapped in color tags from Config.Menu, and the three
 * purchase-recommendation methods feed a private Recommend builder that first picks a localized
 * noun from one of three private lookups. Branches 5 and 6 hold identical text in every method.
 */
using System;
using UnityEngine;

/// <summary>
/// Derives from DRAVATROSingleManager with itself as the type argument and declares no fields, so
/// PlayerData.Instance is the only state the methods consult. Supporting another language value
/// means adding a branch to every method; until then that value gets string.Empty from each one.
/// </summary>
public class LocalizedStringBuilder : DRAVATROSingleManager<LocalizedStringBuilder> {

	/// <summary>
	/// Chains explicitly to the base parameterless constructor and sets nothing itself, since the
	/// class holds no state of its own.
	/// </summary>
	public LocalizedStringBuilder () : base() {}
	
	/// <summary>
	/// Sets the pattern the other lookups follow: language 0 yields "UPDATE NEEDED !", 7 the
	/// Russian line, and any value outside 0 to 7, including negatives, fails every test and
	/// returns the initial string.Empty, so a caller gets a blank label rather than an exception.
	/// </summary>
	public string UpdateNeeded() {
		// The starting value is what this method returns for an unmatched language; changing it
		// changes the fallback for this method only, not for the others.
		string text = string.Empty;
		// PlayerData.Instance.Language is evaluated again in each condition, up to eight times per
		// call, so the value at the moment of each test decides the branch.
		if (PlayerData.Instance.Language == 0) {
			text = "UPDATE NEEDED !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YÜKSELTME GEREKLİ !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "UPDATE ERFORDERLICH !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "MISE À JOUR NÉCESSAIRE !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡ACTUALIZACIÓN NECESARIA !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ATUALIZAÇÃO NECESSÁRIA !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ATUALIZAÇÃO NECESSÁRIA !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОБНОВЛЕНИЕ НЕОБХОДИМО !";
		}
		return text;
	}

	/// <summary>
	/// Label returned for an upgrade action. Upgrading() further down is a separate table used
	/// inside Recommend; the two hold the same words in branches 0 and 2 to 6 but differ in
	/// branches 1 and 7, so editing one leaves the other unchanged.
	/// </summary>
	public string Upgrade() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "UPGRADE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YÜKSELT";
		}else if (PlayerData.Instance.Language == 2) {
			text = "AKTUALISIERUNG";
		}else if (PlayerData.Instance.Language == 3) {
			text = "AMÉLIORER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "AMPLIACIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ATUALIZAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ATUALIZAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОБНОВИТЬ";
		}
		return text;
	}

	/// <summary>
	/// Branches 4, 5 and 6 all return "CANCELAR". Cancelled() is a separate table, so cancel
	/// wording has to be changed in both methods to keep them matching.
	/// </summary>
	public string Cancel() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CANCEL";
		}else if (PlayerData.Instance.Language == 1) {
			text = "İPTAL";
		}else if (PlayerData.Instance.Language == 2) {
			text = "STORNIEREN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ANNULER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CANCELAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CANCELAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CANCELAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОТМЕНА";
		}
		return text;
	}

	/// <summary>
	/// Each literal starts with a hyphen, the same prefix FinishLevelBonus uses; the hyphen is part
	/// of the text, not a sign.
	/// </summary>
	public string FinishLevel() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "-FINISH LEVEL";
		}else if (PlayerData.Instance.Language == 1) {
			text = "-BÖLÜMÜ BİTİR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "-BEENDE LEVEL";
		}else if (PlayerData.Instance.Language == 3) {
			text = "-TERMINER NIVEAU";
		}else if (PlayerData.Instance.Language == 4) {
			text = "-TERMINA EL NIVEL";
		}else if (PlayerData.Instance.Language == 5) {
			text = "-FINALIZAR NÍVEL";
		}else if (PlayerData.Instance.Language == 6) {
			text = "-FINALIZAR NÍVEL";
		}else if (PlayerData.Instance.Language == 7) {
			text = "-ЗАКОНЧИТЕ УРОВЕНЬ";
		}
		return text;
	}

	/// <summary>
	/// bonusTime is formatted with int.ToString() under the current culture, which adds no digit
	/// grouping. For 15, branch 0 gives "-FINISH 15 SEC. EARLY", branch 1 moves the number to the
	/// front ("-15 SN. ERKEN BİTİR") and branch 2 gives "-BEENDE 15SEK. ZU FRÜH". A negative value
	/// keeps its own minus after the literal hyphen, so -3 gives "-FINISH -3 SEC. EARLY".
	/// </summary>
	public string FinishLevelBonus(int bonusTime) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "-FINISH " + bonusTime.ToString() + " SEC. EARLY";
		}else if (PlayerData.Instance.Language == 1) {
			text = "-" + bonusTime.ToString() + " SN. ERKEN BİTİR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "-BEENDE " + bonusTime.ToString() + "SEK. ZU FRÜH";
		}else if (PlayerData.Instance.Language == 3) {
			text = "-TERMIER " + bonusTime.ToString() + "SEC. AVANT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "-TERMINA " + bonusTime.ToString() + " SEG. ANTES ";
		}else if (PlayerData.Instance.Language == 5) {
			text = "-FINALIZAR " + bonusTime.ToString() + " SEG. CEDO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "-FINALIZAR " + bonusTime.ToString() + " SEG. CEDO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "-ЗАВЕРШИТЕ НА " + bonusTime.ToString() + " СЕК РАНЬШЕ";
		}
		return text;
	}

	/// <summary>
	/// Fixed objective line with no parameters; unlike the other objective builders below it embeds
	/// no time value.
	/// </summary>
	public string ReachCheckpointsInTime() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "REACH CHECKPOINTS IN TIME";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KONTROL NOKTALARINA ULAŞ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "CHECKPOINTS ZUR RECHTEN ZEIT ERREICHEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ARRIVER AUX POINTS DE CONTRÔLE À L'HEURE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LLEGA A LOS PUNTOS DE CONTROL A TIEMPO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ALCANÇAR POSTOS DE CONTROLE A TEMPO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ALCANÇAR POSTOS DE CONTROLE A TEMPO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ДОСТИГНИТЕ КОНТ.-ПУНКТОВ ВО ВРЕМЕНИ";
		}
		return text;
	}
	
	/// <summary>
	/// All three values arrive as preformatted strings and are joined as given, with distance and
	/// km placed side by side without a separator, so any spacing must be inside them. With
	/// distance "5", km "KM" and time "90", branch 0 gives "DRIVE 5KM IN 90 SEC." and branch 1
	/// leads with the time: "90 SANİYEDE 5KM SÜR". A null argument adds nothing, because C# string
	/// concatenation treats null as empty.
	/// </summary>
	public string DriveDistanceInTime(string distance, string km, string time) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "DRIVE " +  distance +  km + " IN " + time + " SEC.";
		}else if (PlayerData.Instance.Language == 1) {
			text = time +  " SANİYEDE " + distance + km + " SÜR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "FAHRT " +  distance +  km + " IN " + time + " SEK.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "CONDUIRE " +  distance +  km + " EN " + time + " SEC.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CONDUCE " +  distance +  km + " EN " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CONDUZIR " +  distance +  km + " EM " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CONDUZIR " +  distance +  km + " EM " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПРОЙДИТЕ " +  distance +  km + " ЗА " + time + " СЕК.";
		}
		return text;
	}

	/// <summary>
	/// count and time are inserted unchanged, and their order depends on the branch. With count
	/// "10" and time "60", branch 0 yields "OVERTAKE 10 VEHICLES IN 60 SEC.", branch 1 leads with
	/// the time ("60 SANİYEDE 10 ARACI SOLLA") and branch 2 leads with the count ("10 FAHRZEUGE IN
	/// 60 SEK. ÜBERHOLT").
	/// </summary>
	public string OvertakeVehiclesInTime(string count, string time) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "OVERTAKE " + count + " VEHICLES IN " + time + " SEC.";
		}else if (PlayerData.Instance.Language == 1) {
			text = time + " SANİYEDE "  + count + " ARACI SOLLA";
		}else if (PlayerData.Instance.Language == 2) {
			text = count + " FAHRZEUGE IN " + time + " SEK. ÜBERHOLT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "RATTRAPER " + count + " VÉHICULES EN " + time + " SEC.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ADELANTAR " + count + " VEHÍCULOS EN " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ULTRAPASSE " + count + " VEÍCULOS EM " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ULTRAPASSE " + count + " VEÍCULOS EM " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОБГОНИТЕ " + count + " АВТО ЗА " + time + " СЕК.";
		}
		return text;
	}

	/// <summary>
	/// Same shape as OvertakeVehiclesInTime: branch 1 leads with the time, the others with a verb
	/// followed by the count. With count "500" and time "45", branch 0 gives "MAKE 500 POINTS IN 45
	/// SEC." and branch 3 gives "FAITES 500 POINTS EN 45 SEC.".
	/// </summary>
	public string MakePointsInTime(string count, string time) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "MAKE " + count + " POINTS IN " + time + " SEC.";
		}else if (PlayerData.Instance.Language == 1) {
			text = time + " SANİYEDE " + count + " PUAN YAP";
		}else if (PlayerData.Instance.Language == 2) {
			text = "MACHE " + count + " PUNKTE IN " + time + " SEK.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "FAITES " + count + " POINTS EN " + time + " SEC.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "HAGA " + count + " PUNTOS EN " + time + "  SEG.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "FAÇA " + count + " PONTOS EM " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "FAÇA " + count + " PONTOS EM " + time + " SEG.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "СДЕЛАЙТЕ " + count + " БАЛЛОВ В " + time + " CEK.";
		}
		return text;
	}
	
	/// <summary>
	/// Stat label with a matching Braking() below; the two are separate tables, and branch 2
	/// returns "BESCHLEUN.", a literal that ends in a period where the other branches end in a
	/// letter.
	/// </summary>
	public string Acceleration() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "ACCELERATION";
		}else if (PlayerData.Instance.Language == 1) {
			text = "HIZLANMA";
		}else if (PlayerData.Instance.Language == 2) {
			text = "BESCHLEUN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ACCÉLÉRATION";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ACELERACIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ACELERAÇÃO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ACELERAÇÃO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "УСКОРЕНИЕ";
		}
		return text;
	}

	/// <summary>
	/// Braking label; for example branch 3 returns "FREINAGE" and branch 4 "FRENADO", and only
	/// branches 5 and 6 share a word.
	/// </summary>
	public string Braking() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "BRAKING";
		}else if (PlayerData.Instance.Language == 1) {
			text = "FRENLEME";
		}else if (PlayerData.Instance.Language == 2) {
			text = "BREMSEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "FREINAGE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "FRENADO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "FRENAGEM";
		}else if (PlayerData.Instance.Language == 6) {
			text = "FRENAGEM";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ТОРМОЖЕНИЕ";
		}
		return text;
	}
	
	/// <summary>
	/// Builds a two-part prompt: the required rating sits between Config.Menu.RedColoredTextTag and
	/// the literal "[-]", then "\n\n" starts the question on a new paragraph. For performanceRating
	/// 250, branch 0 begins "THIS LEVEL NEEDS " + red tag + "250[-] PERFORMANCE RATING.". Branches
	/// 4 and 7 put the number after the rating phrase instead of before it, so its position varies
	/// by language.
	/// </summary>
	public string GetVehiclePerformanceNotEnough(int performanceRating) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "THIS LEVEL NEEDS " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] PERFORMANCE RATING. IT IS IMPOSSIBLE TO PASS THIS LEVEL WITH YOUR CAR.\n\n DO YOU WANT TO UPGRADE YOUR CAR?";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BU BÖLÜM İÇİN  " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] PERFORMANS PUANI GEREKLİ. ŞU ANKİ ARABANIZLA BU BÖLÜMÜ GEÇMEK İMKANSIZ.\n\n ARACINIZI YÜKSELTMEK İSTER MİSİNİZ?";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DIESE EBENE BENÖTIGT " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] LEISTUNGS-BEWERTUNGEN. ES IST NICHT MÖGLICH MIT DEINEM AUTO DIESE EBENE ZU SCHAFFEN.\n\n MÖCHTEST DU DEIN AUTO UPGRADEN?";
		}else if (PlayerData.Instance.Language == 3) {
			text = "CE NIVEAU REQUIERT " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] D'ÉVALUATION DE LA PERFORMANCE. IL EST IMPOSSIBLE DE PASSER CE NIVEAU AVEC VOTRE VOITURE.\n\n VOULEZ-VOUS AMÉLIORER VOTRE VOITURE?";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ESTE NIVEL REQUIERE CALIFICACIÓN DE RENDIMIENTO " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-]ES IMPOSIBLE PASAR ESTE NIVEL CON TU COCHE.\n\n ¿QUIERES MEJORAR TU COCHE?";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ESSE NÍVEL PRECISA " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] DA CLASSIFICAÇÃO DE DESEMPENHO. É IMPOSSÍVEL PASSAR ESSE NÍVEL COM SEU CARRO.\n\nVOCÊ QUER ATUALIZAR SEU CARRO?";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ESSE NÍVEL PRECISA " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] DA CLASSIFICAÇÃO DE DESEMPENHO. É IMPOSSÍVEL PASSAR ESSE NÍVEL COM SEU CARRO.\n\nVOCÊ QUER ATUALIZAR SEU CARRO?";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ДАННЫЙ УРОВЕНЬ ТРЕБУЕТ УЛУЧШЕНИЯ РЕЙТИНГ П.ВОДИТЕЛЬНОСТИ " + Config.Menu.RedColoredTextTag + performanceRating.ToString() + "[-] УРОВНЯ. ПРОЙТИ НАЭТОТ УРОВЕНЬ НА ВАШЕЙ МАШИНЕ НЕВОЗМОЖЕН.\n\nВЫ ХОТИТЕ ОБНОВИТЬ СВОЙ АВТОМОБИЛЬ?";
		}
		return text;
	}
	
	/// <summary>
	/// Two nested choices: the language picks the outer branch, then type picks one of three forms,
	/// which branch 0 words as inline (0), V (1) and boxer (2). Any other type leaves text empty
	/// even for a valid language. count is turned to text by string concatenation. For count 6 and
	/// type 1, branch 0 gives "V 6 CYLINDER" while branch 4 gives "CILINDRO V6" with the number
	/// joined to the V; type 0 in branch 3 gives "MOTEUR À 6 CYL. EN LIGNE".
	/// </summary>
	public string EngineCylinder(int count, int type) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			if (type == 0) {
				text = "INLINE " + count + " CYLINDER";
			}else if (type == 1) {
				text = "V " + count + " CYLINDER";
			}else if (type == 2) {
				text = "BOXER " + count + " CYLINDER";
			}
		}else if (PlayerData.Instance.Language == 1) {
			if (type == 0) {
				text = "SIRALI " + count + " SİLİNDİR";
			}else if (type == 1) {
				text = "V " + count + " SİLİNDİR";
			}else if (type == 2) {
				text = "BOKSÖR " + count + " SİLİNDİR";
			}
		}else if (PlayerData.Instance.Language == 2) {
			if (type == 0) {
				text = "INLINE " + count + " ZYLINDER";
			}else if (type == 1) {
				text = "V " + count + " ZYLINDER";
			}else if (type == 2) {
				text = "BOXER " + count + " ZYLINDER";
			}
		}else if (PlayerData.Instance.Language == 3) {
			if (type == 0) {
				text = "MOTEUR À " + count + " CYL. EN LIGNE";
			}else if (type == 1) {
				text = "MOTEUR À " + count + " CYL. EN V";
			}else if (type == 2) {
				text = "MOTEUR BOXER À " + count + " CYL.";
			}
		}else if (PlayerData.Instance.Language == 4) {
			// In branch 4 the count comes first for type 0 but last for type 1, so the number's
			// position depends on type as well as language.
			if (type == 0) {
				text = count + " CILINDROS EN LÍNEA";
			}else if (type == 1) {
				text = "CILINDRO V" + count;
			}else if (type == 2) {
				text = "BOXER " + count + " CILINDROS";
			}
		}else if (PlayerData.Instance.Language == 5) {
			if (type == 0) {
				text = count + " CILINDROS EM LINHA";
			}else if (type == 1) {
				text = "CILINDROS EM V" + count;
			}else if (type == 2) {
				text = "BOXER " + count + " CILINDROS";
			}
		}else if (PlayerData.Instance.Language == 6) {
			if (type == 0) {
				text = count + " CILINDROS EM LINHA";
			}else if (type == 1) {
				text = "CILINDROS EM V" + count;
			}else if (type == 2) {
				text = "BOXER " + count + " CILINDROS";
			}
		}else if (PlayerData.Instance.Language == 7) {
			if (type == 0) {
				text = "ПРЯМОЙ " + count + " ЦИЛИНДРА";
			}else if (type == 1) {
				text = "V- ДВИГАТЕЛЬ" + count + " ЦИЛИНДР";
			}else if (type == 2) {
				text = "BOXER ДВИГ. " + count + " ЦИЛИНДР";
			}
		}
		return text;
	}
	
	/// <summary>
	/// Every language branch sets text on both the true and the false path, so for 0 to 7 the
	/// result is never empty; only an unmatched language returns string.Empty. Branches 5 and 6
	/// return the bare "TURBO" for true.
	/// </summary>
	public string EngineType(bool isTurbo) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			if (isTurbo) {
				text = "TURBO CHARGED";
			}else{
				text = "NON TURBO";
			}
		}else if (PlayerData.Instance.Language == 1) {
			if (isTurbo) {
				text = "TURBO ŞARJLI";
			}else{
				text = "TURBOSUZ";
			}
		}else if (PlayerData.Instance.Language == 2) {
			if (isTurbo) {
				text = "TURBO GELADEN";
			}else{
				text = "KEIN TURBO";
			}
		}else if (PlayerData.Instance.Language == 3) {
			if (isTurbo) {
				text = "TURBOCOMPRESSEUR";
			}else{
				text = "SANS TURBO";
			}
		}else if (PlayerData.Instance.Language == 4) {
			if (isTurbo) {
				text = "TURBOCOMPRESOR";
			}else{
				text = "NO TURBOCOMPRESOR";
			}
		}else if (PlayerData.Instance.Language == 5) {
			if (isTurbo) {
				text = "TURBO";
			}else{
				text = "SEM TURBO";
			}
		}else if (PlayerData.Instance.Language == 6) {
			if (isTurbo) {
				text = "TURBO";
			}else{
				text = "SEM TURBO";
			}
		}else if (PlayerData.Instance.Language == 7) {
			if (isTurbo) {
				text = "С ТУРБОНАДДУВОМ";
			}else{
				text = "НЕ ТУРБО";
			}
		}
		return text;
	}
	
	/// <summary>
	/// count goes through ToString() and is followed by " - " and a word: 6 gives "6 - SPEED" in
	/// branch 0 and "6 - GANG" in branch 2. Zero or negative counts are printed unchanged, so 0
	/// gives "0 - SPEED".
	/// </summary>
	public string GearCount(int count) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = count.ToString() + " - SPEED";
		}else if (PlayerData.Instance.Language == 1) {
			text = count.ToString() + " - KADEME";
		}else if (PlayerData.Instance.Language == 2) {
			text = count.ToString() + " - GANG";
		}else if (PlayerData.Instance.Language == 3) {
			text = count.ToString() + " - VITESSE";
		}else if (PlayerData.Instance.Language == 4) {
			text = count.ToString() + " - VELOCIDAD";
		}else if (PlayerData.Instance.Language == 5) {
			text = count.ToString() + " - VELOCIDADE";
		}else if (PlayerData.Instance.Language == 6) {
			text = count.ToString() + " - VELOCIDADE";
		}else if (PlayerData.Instance.Language == 7) {
			text = count.ToString() + " - СТУПЕНЧАТЫЙ";
		}
		return text;
	}
	
	/// <summary>
	/// Passes 0 to Recommend, which inserts the Upgrading() word; the other three arguments go
	/// through unchanged.
	/// </summary>
	public string VehicleUpgradeRecommend(int remainingCost, string productTitle, string productPrice) {
		return Recommend(remainingCost, productTitle, productPrice, 0);
	}
	
	/// <summary>
	/// Passes 1, so Recommend inserts the Car() word, for example "FOR THIS CAR !" in branch 0.
	/// </summary>
	public string VehiclePurchaseRecommend(int remainingCost, string productTitle, string productPrice) {
		return Recommend(remainingCost, productTitle, productPrice, 1);
	}
	
	/// <summary>
	/// Passes 2, so Recommend inserts the Property() word.
	/// </summary>
	public string PropertyPurchaseRecommend(int remainingCost, string productTitle, string productPrice) {
		return Recommend(remainingCost, productTitle, productPrice, 2);
	}
	
	/// <summary>
	/// Same layout as Recommend but with the gold wording written into each literal and no inserted
	/// noun; the amount, title and price each follow Config.Menu.GreenColoredTextTag. For
	/// remainingCost 40, branch 0 opens "YOU NEED " + green tag + "40 GOLD[-] TO PURCHASE NITRO!"
	/// and, after "\n\n", offers productTitle for productPrice.
	/// </summary>
	public string NitroPurchaseRecommend(int remainingCost, string productTitle, string productPrice) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			
			text = "YOU NEED " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " GOLD[-] TO PURCHASE NITRO!\n\n DO YOU WANT TO BUY " + Config.Menu.GreenColoredTextTag + productTitle + "[-] FOR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 1) {
			
			// Branch 1 names productPrice before productTitle, while the other branches name the
			// title first; the parameters stay in the same positions either way.
			text = "NİTRO ALMAK İÇİN " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " ALTINA[-] İHTİYACINIZ VAR.\n\n" + Config.Menu.GreenColoredTextTag + productPrice + "[-] YE " + Config.Menu.GreenColoredTextTag + productTitle + " [-] SATIN ALMAK İSTER MİSİNİZ?";
			
		}
		else if (PlayerData.Instance.Language == 2) {
			
			text = "DU BRAUCHST " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " GOLDSTÜCKE[-] NITRO ZU KAUFEN !\n\n MÖCHTEST DU " + Config.Menu.GreenColoredTextTag + productTitle + "[-] FÜR " + Config.Menu.GreenColoredTextTag + productPrice + " KAUFEN ?";
			
		}
		else if (PlayerData.Instance.Language == 3) {
			
			text = "IL FAUT PAYER " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " D'OR[-] POUR OBTENIR LE NITRO !\n\n VOULEZ-VOUS ACHETER " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POUR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 4) {
			
			text = "¡NECESITAS " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " DE ORO[-] PARA COMPRAR NITRO !\n\n ¿QUIERES COMPRAR " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POR  " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 5) {
			
			text = "VOCÊ PRECISA DE " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " OURO[-] PARA COMPRAR NITRO !\n\n VOCÊ QUER COMPRAR " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POR  " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 6) {
			
			text = "VOCÊ PRECISA DE " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " OURO[-] PARA COMPRAR NITRO !\n\n VOCÊ QUER COMPRAR " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POR  " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 7) {
			
			text = "ВАМ НУЖНО " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " ЗОЛОТО[-], ЧТОБЫ КУПИТЬ НИТРО!\n\n ВЫ ХОТИТЕ КУПИТЬ" + Config.Menu.GreenColoredTextTag + productTitle + "[-] ЗА " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		return text;
	}
	
	
	/// <summary>
	/// Works in two steps. First aType picks the inserted noun: 0 calls Upgrading(), 1 Car(), 2
	/// Property(), and any other value leaves aTypeText empty, so branch 0 reads "FOR THIS  !".
	/// Then the language branch assembles the sentence with the green tag before the cost, title
	/// and price. With aType 1 and remainingCost 12000, branch 0 gives "YOU NEED " + tag + "12000
	/// CASH[-] FOR THIS CAR !\n\n DO YOU WANT TO BUY " + tag + title + "[-] FOR " + tag + price + "
	/// ? [-]".
	/// </summary>
	private string Recommend(int remainingCost, string productTitle, string productPrice, int aType) {
		string aTypeText = string.Empty;
		// Each helper reads PlayerData.Instance.Language on its own, so the noun and the sentence
		// around it come from separate reads of the same setting.
		if (aType == 0) {
			aTypeText = Upgrading();
		}else if(aType == 1){
			aTypeText = Car();
		}else if (aType == 2) {
			aTypeText = Property();
		}
		string text = string.Empty;
		
		if (PlayerData.Instance.Language == 0) {
			
			text = "YOU NEED " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " CASH[-] FOR THIS " + aTypeText + " !\n\n DO YOU WANT TO BUY " + Config.Menu.GreenColoredTextTag + productTitle + "[-] FOR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 1) {
			
			// Branch 1 opens with aTypeText and names the price before the title; the other
			// branches keep the order cost, noun, title, price.
			text = "BU " + aTypeText + " İÇİN " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " PARAYA[-] İHTİYACINIZ VAR !\n\n" + Config.Menu.GreenColoredTextTag + productPrice + "[-] YE " + Config.Menu.GreenColoredTextTag + productTitle + "[-] SATIN ALMAK İSTER MİSİNİZ?";
			
		}
		else if (PlayerData.Instance.Language == 2) {
			
			text = "DU BRAUCHST " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " CASH[-] FÜR DIESES " + aTypeText + " !\n\n MÖCHTEST DU " + Config.Menu.GreenColoredTextTag + productTitle + "[-] FÜR " + Config.Menu.GreenColoredTextTag + productPrice + " KAUFEN ?";
			
		}
		else if (PlayerData.Instance.Language == 3) {
			
			text = "IL FAUT PAYER " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " EN ESPÈCES[-] POUR CETTE " + aTypeText + " !\n\n VOULEZ-VOUS ACHETER " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POUR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 4) {
			
			text = "¡NECESITAS " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " DE EFECTIVO[-] PARA CONSEGUIR ESTE " + aTypeText + " !\n\n ¿QUIERES COMPRAR " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 5) {
			
			text = "VOCÊ PRECISA DE " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " DINHEIRO[-] PARA ESSE " + aTypeText + " !\n\n VOCÊ QUER COMPRAR " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 6) {
			
			text = "VOCÊ PRECISA DE " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " DINHEIRO[-] PARA ESSE " + aTypeText + " !\n\n VOCÊ QUER COMPRAR " + Config.Menu.GreenColoredTextTag + productTitle + "[-] POR " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		else if (PlayerData.Instance.Language == 7) {
			
			text = "ВАМ НУЖНО " + Config.Menu.GreenColoredTextTag + remainingCost.ToString() + " НАЛИЧНЫЕ ДЕНЬГИ[-] ДЛЯ ЭТОЙ " + aTypeText + " !\n\n ВЫ ХОТИТЕ КУПИТЬ" + Config.Menu.GreenColoredTextTag + productTitle + "[-] ЗА " + Config.Menu.GreenColoredTextTag + productPrice + " ? [-]";
			
		}
		return text;
	}
	
	
	/// <summary>
	/// Noun that Recommend inserts when aType is 1; branch 4 returns "COCHE" and branches 5 and 6
	/// "CARRO".
	/// </summary>
	private string Car() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CAR";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ARABA";
		}else if (PlayerData.Instance.Language == 2) {
			text = "AUTO";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOITURE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "COCHE";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CARRO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CARRO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "МАШИНА";
		}
		return text;
	}
	
	/// <summary>
	/// Noun that Recommend inserts when aType is 0. It is kept apart from the public Upgrade(),
	/// whose words differ from these in branches 1 and 7.
	/// </summary>
	private string Upgrading() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "UPGRADE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YÜKSELTME";
		}else if (PlayerData.Instance.Language == 2) {
			text = "AKTUALISIERUNG";
		}else if (PlayerData.Instance.Language == 3) {
			text = "AMÉLIORER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "AMPLIACIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ATUALIZAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ATUALIZAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОБНОВЛЕНИЕ";
		}
		return text;
	}
	
	/// <summary>
	/// Noun that Recommend inserts when aType is 2; branch 3 returns "PROPRIÉTÉ", so the French
	/// sentence reads "POUR CETTE PROPRIÉTÉ !".
	/// </summary>
	private string Property() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "PROPERTY";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÖZELLİK";
		}else if (PlayerData.Instance.Language == 2) {
			text = "EIGENTUM";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PROPRIÉTÉ";
		}else if (PlayerData.Instance.Language == 4) {
			text = "PROPIEDAD";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PROPRIEDADE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PROPRIEDADE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "СВОЙСТВО";
		}
		return text;
	}
	
	/// <summary>
	/// Returns the word for gold; branches 0 and 2 both give "GOLD" and branches 5 and 6 "OURO".
	/// </summary>
	private string Gold() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "GOLD";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ALTIN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GOLD";
		}else if (PlayerData.Instance.Language == 3) {
			text = "OR";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ORO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "OURO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "OURO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЗОЛОТО";
		}
		return text;
	}
	
	/// <summary>
	/// Counterpart of NotEnoughGold(); each branch uses the same sentence shape with a different
	/// currency word, e.g. branch 3 "PAS ASSEZ D'ARGENT" against "PAS ASSEZ D'OR", but the two are
	/// separate literals.
	/// </summary>
	public string NotEnoughCash() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NOT ENOUGH CASH";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YETERLİ PARA YOK";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NICHT GENUG CASH";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PAS ASSEZ D'ARGENT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "NO HAY SUFICIENTE EFECTIVO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "O DINHEIRO NÃO É SUFICIENTE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "O DINHEIRO NÃO É SUFICIENTE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕДОСТАТОЧНО НАЛИЧНЫХ";
		}
		return text;
	}
	
	/// <summary>
	/// Branch 5 returns "O OURO NÃO É SUFICIENTE"; an unmatched language returns string.Empty, as
	/// in the cash version.
	/// </summary>
	public string NotEnoughGold() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NOT ENOUGH GOLD";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YETERLİ ALTIN YOK";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NICHT GENUG GOLD";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PAS ASSEZ D'OR";
		}else if (PlayerData.Instance.Language == 4) {
			text = "NO HAY SUFICIENTE ORO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "O OURO NÃO É SUFICIENTE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "O OURO NÃO É SUFICIENTE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕДОСТАТОЧНО ЗОЛОТО";
		}
		return text;
	}

	/// <summary>
	/// Branches 2 and 3 both return "NIVEAU"; the blank lines around the later assignments are
	/// layout only and change nothing.
	/// </summary>
	public string Level() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "LEVEL";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BÖLÜM";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NIVEAU";
		}else if (PlayerData.Instance.Language == 3) {
			
			text = "NIVEAU";
			
		}else if (PlayerData.Instance.Language == 4) {
			
			text = "NIVEL";
			
		}else if (PlayerData.Instance.Language == 5) {
			
			text = "NÍVEL";
			
		}else if (PlayerData.Instance.Language == 6) {
			
			text = "NÍVEL";
			
		}else if (PlayerData.Instance.Language == 7) {
			
			text = "УРОВЕНЬ";
			
		}
		return text;
	}
	
	/// <summary>
	/// Every branch except 1 returns "OK"; branch 1 returns "TAMAM", the same word Done() returns
	/// there, so the two labels read alike in that language.
	/// </summary>
	public string Ok() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "OK";
		}else if (PlayerData.Instance.Language == 1) {
			text = "TAMAM";
		}else if (PlayerData.Instance.Language == 2) {
			text = "OK";
		}else if (PlayerData.Instance.Language == 3) {
			text = "OK";
		}else if (PlayerData.Instance.Language == 4) {
			text = "OK";
		}else if (PlayerData.Instance.Language == 5) {
			text = "OK";
		}else if (PlayerData.Instance.Language == 6) {
			text = "OK";
		}else if (PlayerData.Instance.Language == 7) {
			text = "OK";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 0 and 4 both return "NO"; branch 3 returns "NON".
	/// </summary>
	public string No() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NO";
		}else if (PlayerData.Instance.Language == 1) {
			text = "HAYIR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NEIN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "NON";
		}else if (PlayerData.Instance.Language == 4) {
			text = "NO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "NÃO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "NÃO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕТ";
		}
		return text;
	}

	
	/// <summary>
	/// Branches 4 to 6 return the same words as Ready() ("LISTO", "PRONTO"), and branch 1 matches
	/// Ok(); the tables are separate, so each has to be edited on its own.
	/// </summary>
	public string Done() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "DONE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "TAMAM";
		}else if (PlayerData.Instance.Language == 2) {
			text = "FERTIG";
		}else if (PlayerData.Instance.Language == 3) {
			text = "TERMINÉ";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LISTO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PRONTO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PRONTO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ГОТОВО";
		}
		return text;
	}
	
	/// <summary>
	/// Fixed reminder line with no parameters, so it cannot mention the reward amount.
	/// </summary>
	public string ComeTomarrowDailyBonus() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "COME TOMORROW AGAIN AND GET YOUR REWARD !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YARIN TEKRAR GELİP ÖDÜLÜNÜZÜ ALMAYI UNUTMAYIN !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "KOMM MORGEN WIEDER UND ERHALTE DEINEN PREIS !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "REVENEZ DEMAIN POUR OBTENIR VOTRE RÉCOMPENSE !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡REGRESA OTRA VEZ MAÑANA Y OBTÉN TU RECOMPENSA !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VENHA AMANHÃ NOVAMENTE E RECEBA SUA RECOMPENSA !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VENHA AMANHÃ NOVAMENTE E RECEBA SUA RECOMPENSA !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЗАХОДИТЕ ЗАВТРА СНОВА И ПОЛУЧИТЕ ЕЖЕДНЕВНЫЙ БОНУС !";
		}
		return text;
	}

	/// <summary>
	/// Fixed label with no parameters; branch 3 returns the longest text, "BOÎTE DE VITESSES
	/// MANUELLE", 26 characters against 18 for branch 0.
	/// </summary>
	public string ManualTransmission() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "MANUAL TRANSMISSON";
		}else if (PlayerData.Instance.Language == 1) {
			text = "MANÜEL VİTES";
		}else if (PlayerData.Instance.Language == 2) {
			text = "HANDGETRIEBE";
		}else if (PlayerData.Instance.Language == 3) {
			text = "BOÎTE DE VITESSES MANUELLE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TRANSMISIÓN MANUAL";
		}else if (PlayerData.Instance.Language == 5) {
			text = "TRANSMISSÃO MANUAL";
		}else if (PlayerData.Instance.Language == 6) {
			text = "TRANSMISSÃO MANUAL";
		}else if (PlayerData.Instance.Language == 7) {
			text = "МКПП";
		}
		return text;
	}
	
	/// <summary>
	/// Time-of-day label with a matching Night(); both are plain lookups, so another time-of-day
	/// label needs its own method in the same eight-branch form.
	/// </summary>
	public string Sunset() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "SUNSET";
		}else if (PlayerData.Instance.Language == 1) {
			text = "GÜN BATIMI";
		}else if (PlayerData.Instance.Language == 2) {
			text = "ABEND";
		}else if (PlayerData.Instance.Language == 3) {
			text = "SOIR";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TARDE";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PÔR DO SOL";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PÔR DO SOL";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЗАКАТ";
		}
		return text;
	}
	public string Night() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NIGHT";
		}else if (PlayerData.Instance.Language == 1) {
			text = "GECE";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NACHT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "NUIT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "NOCHE";
		}else if (PlayerData.Instance.Language == 5) {
			text = "NOITE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "NOITE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НОЧЬ";
		}
		return text;
	}

	/// <summary>
	/// One of three outcome texts, with Crahsed() and Completed(); each is a plain lookup with no
	/// inputs.
	/// </summary>
	public string TimeIsUp() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "TIME IS UP!";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ZAMAN DOLDU!";
		}else if (PlayerData.Instance.Language == 2) {
			text = "ZEIT IST VORBEI!";
		}else if (PlayerData.Instance.Language == 3) {
			text = "LE TEMPS EST ÉCOULÉ !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡EL TIEMPO HA TERMINADO !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "O TEMPO ACABOU !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "O TEMPO ACABOU !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВРЕМЯ ВЫШЛО !";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 0 and 2 both return "CRASHED !".
	/// </summary>
	public string Crahsed() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CRASHED !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÇARPTIN !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "CRASHED !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ÉCRASÉ !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡CHOCASTE !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ACIDENTADO !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ACIDENTADO !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "РАЗБИТО !";
		}
		return text;
	}
	
	/// <summary>
	/// Branch 2 returns "FERTIG !", which is Done()'s word in that branch followed by " !".
	/// </summary>
	public string Completed() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "COMPLETED !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "TAMAMLANDI !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "FERTIG !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "TERMINÉ !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡TERMINADO !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "COMPLETADO !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "COMPLETADO !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЗАВЕРШЕНО !";
		}
		return text;
	}
	
	/// <summary>
	/// Every branch contains one "\n", so for 0 to 7 the text always spans two lines; the break
	/// falls at a different word in each language.
	/// </summary>
	public string PerformanceRatingRequierd() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "PERFORMANCE\nRATING REQUIRED";
		}else if (PlayerData.Instance.Language == 1) {
			text = "PERFORMANS PUANI\nGEREKLİ!";
		}else if (PlayerData.Instance.Language == 2) {
			text = "LEISTUNGS-BEWERTUNGEN\nERFORDERLICH";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ÉVALUATION DE LA\nPERFORMANCE REQUISE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "VALORACIÓN DE\nRENDIMIENTO REQUERIDA";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CLASSIFICAÇÃO DE\nDESEMPENHO EXIGIDA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CLASSIFICAÇÃO DE\nDESEMPENHO EXIGIDA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ТРЕБУЕТСЯ РЕЙТИНГ\nП.ВОДИТЕЛЬНОСТИ";
		}
		return text;
	}
	
	/// <summary>
	/// Plain lookup; branch 3 returns "SCORE ÉLEVÉ" and branch 4 "PUNTUACIÓN ALTA".
	/// </summary>
	public string HighScore() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "HIGH SCORE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YÜKSEK PUAN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "HOHE PUNKTZAHL";
		}else if (PlayerData.Instance.Language == 3) {
			text = "SCORE ÉLEVÉ";
		}else if (PlayerData.Instance.Language == 4) {
			text = "PUNTUACIÓN ALTA";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PONTUAÇÃO ALTA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PONTUAÇÃO ALTA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫСОКИЙ СЧЕТ";
		}
		return text;
	}
	
	/// <summary>
	/// color is whatever prefix the caller passes; it goes directly before productTitle and is
	/// followed by a literal "[-]", and is not taken from Config.Menu here. With color C and title
	/// "PACK", branch 0 yields "TRANSACTION IS SUCCESS\n\nYOU BOUGHT " + C + "PACK[-]", while
	/// branch 1 puts the title before the verb phrase.
	/// </summary>
	public string TransactionIsSuccessYouBought(string color, string productTitle) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "TRANSACTION IS SUCCESS\n\nYOU BOUGHT " + color + productTitle + "[-]";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÖDEME BAŞARILI\n\n" + color + productTitle + "[-] SATIN ALDINIZ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "TRANSAKTION IST ERFOLGREICH\n\nDU HAST, " + color + productTitle + "[-] GEKAUFT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "TRANSACTION TERMINÉE\n\nVOUS AVEZ ACHETÉ " + color + productTitle + "[-]";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LA TRANSACCIÓN FUE EXITOSA\n\nCOMPRASTE " + color + productTitle + "[-]";
		}else if (PlayerData.Instance.Language == 5) {
			text = "TRANSAÇÃO BEM-SUCEDIDA\n\nVOCÊ COMPROU " + color + productTitle + "[-]";
		}else if (PlayerData.Instance.Language == 6) {
			text = "TRANSAÇÃO BEM-SUCEDIDA\n\nVOCÊ COMPROU " + color + productTitle + "[-]";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ТРАНЗАКЦИЯ УСПЕШНА\n\nВЫ КУПИЛИ " + color + productTitle + "[-]";
		}
		return text;
	}

	
	/// <summary>
	/// Counterpart of TransactionIsSuccessYouBought with no parameters, so it cannot name the
	/// product.
	/// </summary>
	public string TransactionIsFailed() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "TRANSACTION IS FAILED";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÖDEME BAŞARISIZ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "TRANSAKTION NICHT GESCHAFFT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "TRANSACTION REFUSÉE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "FALLÓ LA TRANSACCIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "TRANSAÇÃO  FALHADA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "TRANSAÇÃO  FALHADA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОШИБКА ТРАНЗАКЦИИ";
		}
		return text;
	}
	
	/// <summary>
	/// The button word this instruction names matches Calibrate() in branches 0, 1 and 3 to 6, so
	/// renaming that button means editing both methods; branches 2 and 7 use other forms.
	/// </summary>
	public string CalibrationText() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "ALLIGN DEVICE AND PRESS CALIBRATE BUTTON";
		}else if (PlayerData.Instance.Language == 1) {
			text = "CİHAZI HİZZALAYIP KALİBRE ET DÜĞMESİNE BASIN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "PASSE DAS GERÄT AN UND DRÜCKE DIE KALIBRIER TASTE.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ALIGNEZ LE DISPOSITIF ET APPUYEZ SUR ÉTALONNER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ALINEA EL DISPOSITIVO Y PRESIONA EL BOTÓN CALIBRAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ALINHE O DISPOSITIVO E PREMA O BOTÃO CALIBRAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ALINHE O DISPOSITIVO E PREMA O BOTÃO CALIBRAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫРОВНЯЙТЕ УСТРОЙСТВО И НАЖМИТЕ КНОПКУ КАЛИБРОВКИ...";
		}
		return text;
	}

	/// <summary>
	/// Status text after calibration; like ResetDone(), each literal ends in trailing periods.
	/// </summary>
	public string CalibrationDone() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CALIBRATION IS DONE...";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KALİBRASYON TAMAMLANDI...";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DIE KALIBRIERUNG IST ABGESCHLOSSEN....";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ÉTALONNAGE TERMINÉ...";
		}else if (PlayerData.Instance.Language == 4) {
			text = "FINALIZÓ LA CALIBRACIÓN...";
		}else if (PlayerData.Instance.Language == 5) {
			text = "A CALIBRAÇÃO FOI FEITA...";
		}else if (PlayerData.Instance.Language == 6) {
			text = "A CALIBRAÇÃO FOI FEITA...";
		}else if (PlayerData.Instance.Language == 7) {
			text = "КАЛИБРОВКА СДЕЛАНА...";
		}
		return text;
	}

	/// <summary>
	/// Status text after a reset; branch 3 returns "RECONFIGURATION TERMINÉE...".
	/// </summary>
	public string ResetDone() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "RESETTING IS DONE...";
		}else if (PlayerData.Instance.Language == 1) {
			text = "SIFIRLAMA TAMAMLANDI...";
		}else if (PlayerData.Instance.Language == 2) {
			text = "RÜCKSTELLUNG IST FERTIG...";
		}else if (PlayerData.Instance.Language == 3) {
			text = "RECONFIGURATION TERMINÉE...";
		}else if (PlayerData.Instance.Language == 4) {
			text = "FINALIZÓ LA RECONFIGURACIÓN...";
		}else if (PlayerData.Instance.Language == 5) {
			text = "A REINICIALIZAÇÃO FOI FEITA...";
		}else if (PlayerData.Instance.Language == 6) {
			text = "A REINICIALIZAÇÃO FOI FEITA...";
		}else if (PlayerData.Instance.Language == 7) {
			text = "СБРОС СДЕЛАНО...";
		}
		return text;
	}

	/// <summary>
	/// Branches 0 and 2 both return "RESET".
	/// </summary>
	public string Reset() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "RESET";
		}else if (PlayerData.Instance.Language == 1) {
			text = "SIFIRLA";
		}else if (PlayerData.Instance.Language == 2) {
			text = "RESET";
		}else if (PlayerData.Instance.Language == 3) {
			text = "RÉINITIALISER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "REINICIAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "RESTABELECER";
		}else if (PlayerData.Instance.Language == 6) {
			text = "RESTABELECER";
		}else if (PlayerData.Instance.Language == 7) {
			text = "СБРОС";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 4, 5 and 6 all return "CALIBRAR"; see CalibrationText() for the sentence that names
	/// this button.
	/// </summary>
	public string Calibrate() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CALIBRATE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KALİBRE ET";
		}else if (PlayerData.Instance.Language == 2) {
			text = "KALIBRIEREN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ÉTALONNER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CALIBRAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CALIBRAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CALIBRAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "КАЛИБРОВАТЬ";
		}
		return text;
	}

	/// <summary>
	/// Noun form kept apart from Calibrate(); for example branch 3 returns "ÉTALONNAGE" where
	/// Calibrate() returns "ÉTALONNER".
	/// </summary>
	public string Calibration() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CALIBRATION";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KALİBRASYON";
		}else if (PlayerData.Instance.Language == 2) {
			text = "KALIBRIERUNG";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ÉTALONNAGE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CALIBRACIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CALIBRAÇÃO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CALIBRAÇÃO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "КАЛИБРОВКА";
		}
		return text;
	}

	/// <summary>
	/// Account label with a matching SignOut(); branch 1 returns "BAĞLAN" and branch 3 "SE
	/// CONNECTER".
	/// </summary>
	public string SignIn() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "SIGN IN";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BAĞLAN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "ANMELDEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "SE CONNECTER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "INICIAR SESIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "FAZER LOGIN";
		}else if (PlayerData.Instance.Language == 6) {
			text = "FAZER LOGIN";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВОЙТИ";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 5 and 6 return "SAIR"; out-of-range values give string.Empty like the other
	/// lookups.
	/// </summary>
	public string SignOut() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "SIGN OUT";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÇIKIŞ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "AUSLOGGEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "SE DÉCONNECTER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "DESCONECTAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SAIR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SAIR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫЙТИ";
		}
		return text;
	}

	/// <summary>
	/// Plain lookup; branch 2 returns "GAST" and branch 4 "INVITADO".
	/// </summary>
	public string Guest() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "GUEST";
		}else if (PlayerData.Instance.Language == 1) {
			text = "MİSAFİR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GAST";
		}else if (PlayerData.Instance.Language == 3) {
			text = "CLIENT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "INVITADO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CONVIDADO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CONVIDADO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ГОСТЬ";
		}
		return text;
	}

	/// <summary>
	/// Each branch contains one "\n", splitting the text into two lines.
	/// </summary>
	public string WaitingOpponent() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "WAITING OPPONENT\nTO ACCEPT";
		}else if (PlayerData.Instance.Language == 1) {
			text = "RAKİBİN KABUL ETMESİ\nBEKLENİYOR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "WARTEN DAS DER GEGNER\nAKZEPTIERT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ATTENTE D'ACCEPTATION\nDE L'ADVERSAIRE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ESPERANDO A UN OPONENTE\nPARA ACEPTAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ESPERA ADVERSÁRIO\nPARA ACEITAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ESPERA ADVERSÁRIO\nPARA ACEITAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПОДОЖДИТЕ ПРИЕМА\nПРИГЛАШЕНИЯ ОППОНЕНТОМ";
		}
		return text;
	}

	/// <summary>
	/// Branch 1 has no "\n" and returns one line while every other branch splits into two; branch 2
	/// also starts its second line with a space.
	/// </summary>
	public string SearchingOpponent() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "SEARCHING OPPONENTS\nTO RACE WITH";
		}else if (PlayerData.Instance.Language == 1) {
			text = "RAKİP ARANIYOR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GEGNER ZUM RENNEN\n WERDEN GESUCHT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "RECHERCHE DES OPPOSANTS\nPOUR LA COURSE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "BÚSQUEDA DE OPONENTES\nPARA COMPETIR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PROCURA ADVERSÁRIOS\nPARA UMA CORRIDA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PROCURA ADVERSÁRIOS\nPARA UMA CORRIDA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПОИСК ОППОНЕНТОВ\nДЛЯ ГОНКИ";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 0, 1, 2 and 7 split into two lines with "\n"; branches 3 to 6 return a single line.
	/// </summary>
	public string FailedTryAgain() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "FAILED\nTRY AGAIN";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BAŞARISIZ\nTEKRAR DENEYİN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GESCHEITERT\n PROBIEREN SIE ES NOCH EINMAL";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ÉCHEC RÉESSAYER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LA OPERACIÓN FALLÓ. VUELVE A INTENTARLO.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "FALHOU TENTE NOVAMENTE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "FALHOU TENTE NOVAMENTE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕУДАЧНО,\nПОПРОБУЙТЕ СНОВА";
		}
		return text;
	}
	
	/// <summary>
	/// Label with a matching Decline(); branch 3 returns "ACCEPTER".
	/// </summary>
	public string Accept() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "ACCEPT";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KABUL";
		}else if (PlayerData.Instance.Language == 2) {
			text = "AKZEPTIEREN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ACCEPTER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ACEPTAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ACEITAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ACEITAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПРИНИМАТЬ";
		}
		return text;
	}
	
	/// <summary>
	/// Branch 1 returns "RED" and branch 2 "ABLEHNEN".
	/// </summary>
	public string Decline() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "DECLINE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "RED";
		}else if (PlayerData.Instance.Language == 2) {
			text = "ABLEHNEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "REFUSER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "RECHAZAR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "REJEITAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "REJEITAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ОТКЛОНИТЬ";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 0 and 3 both return "INVITATION".
	/// </summary>
	public string Invitation() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "INVITATION";
		}else if (PlayerData.Instance.Language == 1) {
			text = "DAVET";
		}else if (PlayerData.Instance.Language == 2) {
			text = "EINLADUNG";
		}else if (PlayerData.Instance.Language == 3) {
			text = "INVITATION";
		}else if (PlayerData.Instance.Language == 4) {
			text = "INVITACIÓN";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CONVITE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CONVITE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПРИГЛАШЕНИЕ";
		}
		return text;
	}
	
	/// <summary>
	/// Plain lookup; branch 2 returns "MULTIPLAYER RENNEN" and branch 4 "CARRERA MULTIJUGADOR".
	/// </summary>
	public string MultiPlayerRace() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "MULIPLAYER RACE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÇOKLU OYUNCU YARIŞ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "MULTIPLAYER RENNEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "COURSE MULTIJOUEUR";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CARRERA MULTIJUGADOR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CORRIDA MULTIJOGADOR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CORRIDA MULTIJOGADOR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "МНОГОПОЛЬЗОВАТЕЛЬСКАЯ ГОНКА";
		}
		return text;
	}

	/// <summary>
	/// user.ToUpper() runs only inside the matching branch, so a null user throws
	/// NullReferenceException for 0 to 7 but not for an unmatched language, where no branch runs.
	/// ToUpper() follows the current culture: under a Turkish culture "i" becomes "İ", so "rider"
	/// comes out as "RİDER". Branches 1 and 2 place the name mid-sentence instead of at the end.
	/// </summary>
	public string YouHaveBeenInvited(string user) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOU HAVE BEEN INVITED TO RACE WITH USER " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 1) {
			text = user.ToUpper() + " KULLANICISI TARAFINDAN YARIŞA DAVET EDİLDİNİZ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "SIE WERDEN DAZU EINGELADEN MIT DEM BENUTZER " + user.ToUpper() + " EIN RENNEN ZU MACHEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOUS AVEZ ÉTÉ INVITÉ À FAIRE LA COURSE AVEC L'UTILISATEUR " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 4) {
			text = "TE HAN INVITADO A COMPETIR CON EL USUARIO " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 5) {
			text = "VOCÊ FOI CONVIDADO PARA COMPETIR COM O USUÁRIO " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 6) {
			text = "VOCÊ FOI CONVIDADO PARA COMPETIR COM O USUÁRIO " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫ ПРИГЛАШЕНЫ НА ГОНКУ С ПОЛЬЗОВАТЕЛЕМ " + user.ToUpper();
		}
		return text;
	}
	
	/// <summary>
	/// Handles user the same way as YouHaveBeenInvited: upper-cased with the current culture inside
	/// the branch, so null throws only when a branch matches. Branches 1 and 2 put the name
	/// mid-sentence.
	/// </summary>
	public string PleaseWaitForConnection(string user) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "PLEASE WAIT FOR CONNECTION WITH USER " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 1) {
			text = "LÜTFEN " + user.ToUpper() + " KULLANICISI İLE BAĞLANTI KURULMASINI BEKLEYİN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "BITTE AUF DIE VERBINDUNG ZUM NUTZER " + user.ToUpper() + " WARTEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VEUILLEZ ATTENDRE LA CONNEXION AVEC L'UTILISATEUR " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 4) {
			text = "ESPERA PARA CONECTARTE CON EL USUARIO " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 5) {
			text = "ESPERE A CONEXÃO COM O  USUÁRIO " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 6) {
			text = "ESPERE A CONEXÃO COM O  USUÁRIO " + user.ToUpper();
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПОЖАЛУЙСТА ДОЖДИТЕСЬ СОЕДИНЕНИЯ С ПОЛЬЗОВАТЕЛЕМ " + user.ToUpper();
		}
		return text;
	}
	
	/// <summary>
	/// Status label; branch 7's text is longer than the others, naming the player as well.
	/// </summary>
	public string InRace() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "IN RACE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YARIŞTA";
		}else if (PlayerData.Instance.Language == 2) {
			text = "IM RENNEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "EN COURSE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "EN CARRERA";
		}else if (PlayerData.Instance.Language == 5) {
			text = "NA CORRIDA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "NA CORRIDA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ИГРОК В ГОНКЕ";
		}
		return text;
	}
	
	/// <summary>
	/// Plain lookup; branch 3 returns "COURIR À NOUVEAU".
	/// </summary>
	public string RaceAgain() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "RACE AGAIN";
		}else if (PlayerData.Instance.Language == 1) {
			text = "TEKRAR YARIŞ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NOCH EINMAL RENNEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "COURIR À NOUVEAU";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CORRE DE NUEVO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CORRA NOVAMENTE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CORRA NOVAMENTE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ИГРАТЬ СНОВА";
		}
		return text;
	}
	
	/// <summary>
	/// Status label; branch 4 returns "SALIÓ DE LA CARRERA".
	/// </summary>
	public string LeftRace() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "LEFT RACE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YARIŞTAN ÇIKTI";
		}else if (PlayerData.Instance.Language == 2) {
			text = "RENNEN VERLASSEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "COURSE À GAUCHE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "SALIÓ DE LA CARRERA";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CORRIDA ABANDONADA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CORRIDA ABANDONADA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ИГРОК ПОКИНУЛ ГОНКУ";
		}
		return text;
	}
	
	/// <summary>
	/// Result label with a matching Loser(); branch 1 returns "KAZANAN".
	/// </summary>
	public string Winner() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "WINNER";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KAZANAN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GEWINNER";
		}else if (PlayerData.Instance.Language == 3) {
			text = "GAGNANT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "GANADOR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VENCEDOR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VENCEDOR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПОБЕДИТЕЛЬ";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 5 and 6 return "VENCIDO"; branch 2 returns "VERLIERER".
	/// </summary>
	public string Loser() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "LOSER";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KAYBEDEN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "VERLIERER";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PERDANT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "PERDEDOR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VENCIDO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VENCIDO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕУДАЧНИК";
		}
		return text;
	}
	
	/// <summary>
	/// Separate from Cancel(); branches 4 to 6 return "CANCELADO", and branch 7's text also names
	/// the race.
	/// </summary>
	public string Cancelled() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "CANCELLED";
		}else if (PlayerData.Instance.Language == 1) {
			text = "İPTAL EDİLDİ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "ABGEBROCHEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ANNULÉ";
		}else if (PlayerData.Instance.Language == 4) {
			text = "CANCELADO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "CANCELADO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "CANCELADO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ГОНКА ОТМЕНЯЕТСЯ";
		}
		return text;
	}
	
	/// <summary>
	/// Result line with a matching YouLost(); branch 2 returns "DU GEWINNST".
	/// </summary>
	public string YouWin() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOU WIN";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KAZANDIN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DU GEWINNST";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOUS AVEZ GAGNÉ";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TÚ GANAS";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VOCÊ GANHA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VOCÊ GANHA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫ ПОБЕДИЛИ";
		}
		return text;
	}
	
	/// <summary>
	/// Branch 4 returns "PERDISTE" and branch 3 "VOUS AVEZ PERDU".
	/// </summary>
	public string YouLost() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOU LOST";
		}else if (PlayerData.Instance.Language == 1) {
			text = "KAYBETTİN";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DU HAST VERLOREN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOUS AVEZ PERDU";
		}else if (PlayerData.Instance.Language == 4) {
			text = "PERDISTE";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VOCÊ PERDEU";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VOCÊ PERDEU";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫ ПРОИГРАЛИ";
		}
		return text;
	}
	
	/// <summary>
	/// Only branches 0 and 1 contain "\n"; branches 2 to 7 return a single line.
	/// </summary>
	public string MissionCompleted() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "MISSION\nCOMPLETED";
		}else if (PlayerData.Instance.Language == 1) {
			text = "GÖREV\nTAMAMLANDI";
		}else if (PlayerData.Instance.Language == 2) {
			text = "AUFTRAG ERLEDIGT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "MISSION ACCOMPLIE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "MISIÓN COMPLETADA";
		}else if (PlayerData.Instance.Language == 5) {
			text = "MISSÃO COMPLETADA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "MISSÃO COMPLETADA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "МИССИЯ ЗАВЕРШЕНА";
		}
		return text;
	}
	
	/// <summary>
	/// Every branch splits into two lines at one "\n".
	/// </summary>
	public string RaceWon() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "RACE\nWON";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YARIŞ\nKAZANILDI";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GEWONNEN HAT\nDAS RENNEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "COURSE\nREMPORTÉE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LA CARRERA\nHA GANADO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "GANHOU\nA CORRIDA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "GANHOU\nA CORRIDA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ГОНКА\nВЫИГРАНА";
		}
		return text;
	}

	/// <summary>
	/// Every branch splits at one "\n"; branch 3 returns the longest text of the eight.
	/// </summary>
	public string QuitPenalty() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "QUIT\nPENALTY";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ÇIKIŞ\nCEZASI";
		}else if (PlayerData.Instance.Language == 2) {
			text = "STRAFE DES\nBEENDENS";
		}else if (PlayerData.Instance.Language == 3) {
			text = "QUITTER LE MENU\nINSERTION DE PÉNALITÉ";
		}else if (PlayerData.Instance.Language == 4) {
			text = "MULTA POR\nABANDONO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "DEIXAR\nPENALIZAÇÃO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "DEIXAR\nPENALIZAÇÃO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ШТРАФ\nЗА ВЫХОДА";
		}
		return text;
	}

	/// <summary>
	/// Shares its words in branches 4 to 6 with Done() ("LISTO", "PRONTO") but is a separate table.
	/// </summary>
	public string Ready() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "READY";
		}else if (PlayerData.Instance.Language == 1) {
			text = "HAZIR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "BEREIT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PRÊT";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LISTO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PRONTO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PRONTO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ГОТОВ";
		}
		return text;
	}

	/// <summary>
	/// Branches 4, 5 and 6 all return "ESPERANDO...".
	/// </summary>
	public string Waiting() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "WAITING...";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BEKLEMEDE...";
		}else if (PlayerData.Instance.Language == 2) {
			text = "WARTEN...";
		}else if (PlayerData.Instance.Language == 3) {
			text = "EN ATTENTE...";
		}else if (PlayerData.Instance.Language == 4) {
			text = "ESPERANDO...";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ESPERANDO...";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ESPERANDO...";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПОДОЖДИТЕ...";
		}
		return text;
	}


	/// <summary>
	/// Branch 0 describes cloud data being replaced by local data; LocalToCloud() holds the reverse
	/// branch-0 sentence.
	/// </summary>
	public string CloudToLocal() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOUR CLOUD DATA WILL BE OVERRIDEN BY YOUR LOCAL DATA.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BULUTTAKİ OYUN BİLGİLERİ YEREL OYUN BİLGİLERİNİN ÜZERİNE YAILACAK.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DEINE CLOUD DATEN HABEN DEINE LOKALEN DATEN AUßER KRAFT GESETZT.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOS DONNÉES CLOUD SERONT ANNULÉES PAR VOS DONNÉES LOCALES.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TUS DATOS LOCALES ANULARÁN TUS DATOS DE LA NUBE.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SEUS DADOS NA NUVEM SERÃO ANULADOS PELOS SEUS DADOS LOCAIS.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SEUS DADOS NA NUVEM SERÃO ANULADOS PELOS SEUS DADOS LOCAIS.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПРИОРИТЕТ ЛОКАЛЬНЫХ ДАННЫХ ПЕРЕД ДАННЫМИ ИЗ ОБЛАКА";
		}
		return text;
	}

	/// <summary>
	/// Branch 0 describes local data being replaced by cloud data; the text in each other branch
	/// stands as written in its literal.
	/// </summary>
	public string LocalToCloud() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOUR LOCAL DATA WILL BE OVERRIDEN BY YOUR CLOUD DATA.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YEREL OYUN BİLGİLERİ BULUTTAKİ OYUN BİLGİLERİNİN ÜZERİNE YAILACAK.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DEINE LOKALEN DATEN WERDEN DURCH DIE CLOUD DATEN AUßER KRAFT GESETZT.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOS DONNÉES LOCALES SERONT ANNULÉES PAR VOS DONNÉES CLOUD.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TUS DATOS DE LA NUBE ANULARÁN TUS DATOS LOCALES.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SEUS DADOS LOCAIS SERÃO ANULADOS PELOS SEUS DADOS NA NUVEM.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SEUS DADOS LOCAIS SERÃO ANULADOS PELOS SEUS DADOS NA NUVEM.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПРИОРИТЕТ ОБЛАЧНЫХ ДАННЫХ ПЕРЕД ЛОКАЛЬНЫМИ ДАННЫМИ";
		}
		return text;
	}

	/// <summary>
	/// Fixed confirmation hint naming a continue action; it takes no inputs.
	/// </summary>
	public string PressContinueToConfirm() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "PRESS CONTINUE TO CONFIRM.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ONAYLAMAK İÇİN DEVAMA BASIN.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "PRESSE WEITER UM ZU BESTÄTIGEN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PRESSEZ CONTINUER POUR CONFIRMER.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "PRESIONA CONTINUAR PARA CONFIRMAR.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "PREMA CONTINUAR PARA CONFIRMAR.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "PREMA CONTINUAR PARA CONFIRMAR.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НАЖМИТЕ КНОПКУ ПРОДОЛЖИТЬ ДЛЯ ПОДТВЕРЖДЕНИЯ.";
		}
		return text;
	}

	/// <summary>
	/// Progress text; each literal ends in an ellipsis, which branch 7 writes as a single
	/// character.
	/// </summary>
	public string ReadingDataFromCloud() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "READING DATA FROM CLOUD...";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BULUTTAN OYUN BİLGİLERİ OKUNUYOR...";
		}else if (PlayerData.Instance.Language == 2) {
			text = "LESEN DER CLOUD DATEN...";
		}else if (PlayerData.Instance.Language == 3) {
			text = "LECTURE DE DONNÉES À PARTIR DE CLOUD...";
		}else if (PlayerData.Instance.Language == 4) {
			text = "LEYENDO DATOS DE LA NUBE...";
		}else if (PlayerData.Instance.Language == 5) {
			text = "LEITURA DOS DADOS NA NUVEM...";
		}else if (PlayerData.Instance.Language == 6) {
			text = "LEITURA DOS DADOS NA NUVEM...";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЧИТАЕТ ДАННЫЕ ИЗ ОБЛАКА…";
		}
		return text;
	}

	/// <summary>
	/// Fixed explanatory sentence; the longest of the cloud texts, with no inserted values.
	/// </summary>
	public string YouCanLoadSave() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOU CAN LOAD/SAVE YOUR GAME DATA TO CLOUD, AND SYNC TO OTHER DEVICES.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BULUTA OYUN BİLGİLERİNİZİ KAYDEDİP GERİ YÜKLEYEBİLİRSİNİZ, DİĞER CİHAZLARINIZLA SENKRONİZE EDEBİLİRSİNİZ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DU KANNST DEINE SPIEL DATEN LADEN/SPEICHERN UM ANDERE GERÄTE ZU CLOUDEN UND ZU SYNCHRONISIEREN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOUS POUVEZ TÉLÉCHARGER/ENREGISTRER VOS DONNÉES DE JEU DANS CLOUD ET SYNC À D'AUTRES APPAREILS.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "PUEDES CARGAR/GUARDAR LOS DATOS DE TU JUEGO EN LA NUBE Y SINCRONIZARLOS CON OTROS DISPOSITIVOS.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VOCÊ PODE CARREGAR/SALVAR OS DADOS DO JOGO NA NUVEM E SINCRONIZAR COM OUTROS DISPOSITIVOS.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VOCÊ PODE CARREGAR/SALVAR OS DADOS DO JOGO NA NUVEM E SINCRONIZAR COM OUTROS DISPOSITIVOS.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫ МОЖЕТЕ ЗАГРУЗИТЬ/СОХРАНИТЬ ИГРОВЫЕ ДАННЫЕ В ОБЛАКЕ И СИНХРОНИЗИРОВАТЬ ИХ С ДРУГИМИ УСТРОЙСТВАМИ";
		}
		return text;
	}

	/// <summary>
	/// One of four save/load result texts; each is a fixed sentence per branch with no detail of
	/// the cause.
	/// </summary>
	public string SavedSuccessfulyToCloud() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOUR LOCAL DATA IS SAVED SUCCESSFULLY TO CLOUD.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YEREL OYUN BİLGİLERİNİZ BAŞARIYLA BULUTA KAYDEDİLDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DEINE LOKALEN DATEN WURDEN ERFOLGREICH GESPEICHERT UM ZU CLOUDEN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOS DONNÉES LOCALES SONT ENREGISTRÉES AVEC SUCCÈS DANS CLOUD.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TUS DATOS LOCALES SE GUARDARON CON ÉXITO EN LA NUBE.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SEUS DADOS LOCAIS FORAM SALVADOS NA NUVEM.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SEUS DADOS LOCAIS FORAM SALVADOS NA NUVEM.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЛОКАЛЬНЫЕ ДАННЫЕ УСПЕШНО СОХРАНЕНЫ В ОБЛАКО";
		}
		return text;
	}

	/// <summary>
	/// Failure counterpart of SavedSuccessfulyToCloud(); branch 1 returns "YEREL OYUN BİLGİLERİNİZ
	/// BULUTA KAYDEDİLMEDİ.".
	/// </summary>
	public string SavingFailedToCloud() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOUR LOCAL DATA CANNOT SAVED TO CLOUD.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YEREL OYUN BİLGİLERİNİZ BULUTA KAYDEDİLMEDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DEINE LOKALEN DATEN KÖNNEN NICHT ZUM CLOUDEN GESPEICHERT WERDEN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOS DONNÉES LOCALES NE PEUVENT PAS ÊTRE ENREGISTRÉES DANS CLOUD.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TUS DATOS LOCALES NO SE PUEDEN GUARDAR EN LA NUBE.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SEUS DADOS LOCAIS NÃO PODEM SER SALVOS NA NUVEM.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SEUS DADOS LOCAIS NÃO PODEM SER SALVOS NA NUVEM.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "СОХРАНЕНИЕ ЛОКАЛЬНЫХ ДАННЫХ В ОБЛАКО НЕВОЗМОЖНО";
		}
		return text;
	}

	/// <summary>
	/// Load-success text; branch 5 returns "SEUS DADOS LOCAIS FORAM CARREGADOS COM ÊXITO DA
	/// NUVEM.".
	/// </summary>
	public string LoadedSuccessfulyToCloud() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOUR LOCAL DATA IS LOADED SUCCESSFULLY FROM CLOUD.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YEREL OYUN BİLGİLERİNİZ BULUTTAN BAŞARIYLA GERİ YÜKLENDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DEINE LOKALEN DATEN WURDEN ERFOLGREICH VON DER CLOUD GELADEN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOS DONNÉES LOCALES SONT TÉLÉCHARGÉES AVEC SUCCÈS À PARTIR DE CLOUD.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TUS DATOS LOCALES SE CARGARON CON ÉXITO DESDE LA NUBE.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SEUS DADOS LOCAIS FORAM CARREGADOS COM ÊXITO DA NUVEM.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SEUS DADOS LOCAIS FORAM CARREGADOS COM ÊXITO DA NUVEM.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЛОКАЛЬНЫЕ ДАННЫЕ ИЗ ОБЛАКА ЗАГРУЖЕНЫ УСПЕШНО";
		}
		return text;
	}

	/// <summary>
	/// Load-failure counterpart of LoadedSuccessfulyToCloud(); the text carries no error detail.
	/// </summary>
	public string LoadingFailedToCloud() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOUR LOCAL DATA COULD NOT LOAD FROM CLOUD.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YEREL OYUN BİLGİLERİNİZ BULUTTAN GERİ YÜKLENEMEDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DEINE LOKALEN DATEN KONNTEN NICHT VON DER CLOUD GELADEN WERDEN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOS DONNÉES LOCALES NE PEUVENT PAS ÊTRE TÉLÉCHARGÉES À PARTIR DE CLOUD.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "TUS DATOS LOCALES NO SE PUDIERON CARGAR DESDE LA NUBE.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "NÃO FOI POSSÍVEL CARREGAR SEUS DADOS LOCAIS DA NUVEM.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "NÃO FOI POSSÍVEL CARREGAR SEUS DADOS LOCAIS DA NUVEM.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЗАГРУЗКА ЛОКАЛЬНЫХ ДАННЫХ ИЗ ОБЛАКА НЕВОЗМОЖНА";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 4 to 6 all return "COMPRA"; branch 1 returns "SATIN AL".
	/// </summary>
	public string Purchase() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "PURCHASE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "SATIN AL";
		}else if (PlayerData.Instance.Language == 2) {
			text = "KAUF";
		}else if (PlayerData.Instance.Language == 3) {
			text = "ACHATER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "COMPRA";
		}else if (PlayerData.Instance.Language == 5) {
			text = "COMPRA";
		}else if (PlayerData.Instance.Language == 6) {
			text = "COMPRA";
		}else if (PlayerData.Instance.Language == 7) {
			text = "КУПИТЬ";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 0 and 2 both return "STARTER KIT".
	/// </summary>
	public string StarterKit() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "STARTER KIT";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BAŞLANGIÇ KİTİ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "STARTER KIT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "KIT DE DÉMARRAGE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "KIT DE INICIO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "KIT INICIANTE";
		}else if (PlayerData.Instance.Language == 6) {
			text = "KIT INICIANTE";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НАЧАЛЬНЫЙ КОМПЛЕКТ";
		}
		return text;
	}
	
	/// <summary>
	/// Plain lookup; branch 2 returns "RABATT" and branch 7 "СКИДКА".
	/// </summary>
	public string Discount() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "DISCOUNT";
		}else if (PlayerData.Instance.Language == 1) {
			text = "İNDİRİM";
		}else if (PlayerData.Instance.Language == 2) {
			text = "RABATT";
		}else if (PlayerData.Instance.Language == 3) {
			text = "REMISE";
		}else if (PlayerData.Instance.Language == 4) {
			text = "DESCUENTO";
		}else if (PlayerData.Instance.Language == 5) {
			text = "DESCONTO";
		}else if (PlayerData.Instance.Language == 6) {
			text = "DESCONTO";
		}else if (PlayerData.Instance.Language == 7) {
			text = "СКИДКА";
		}
		return text;
	}
	
	/// <summary>
	/// version goes right after a literal lowercase "v", so the caller passes the bare text:
	/// version "X" gives "WHAT IS NEW IN vX ?", while "vX" would give "vvX" and null gives "WHAT IS
	/// NEW IN v ?". Branch 1 puts the version first.
	/// </summary>
	public string WhatIsNew(string version) {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "WHAT IS NEW IN v" + version + " ?";
		}else if (PlayerData.Instance.Language == 1) {
			text = "v" + version + " NELER YENİ ?";
		}else if (PlayerData.Instance.Language == 2) {
			text = "WAS IST NEU IN v" + version + " ?";
		}else if (PlayerData.Instance.Language == 3) {
			text = "QUOI DE NEUF DANS v" + version + " ?";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¿QUÉ NOVEDADES HAY EN v" + version + " ?";
		}else if (PlayerData.Instance.Language == 5) {
			text = "O QUE É NOVO NA v" + version + " ?";
		}else if (PlayerData.Instance.Language == 6) {
			text = "O QUE É NOVO NA v" + version + " ?";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ЧТО НОВОВО В v" + version + " ?";
		}
		return text;
	}
	
	/// <summary>
	/// One of four fixed change-list sentences, with BugsFixed(), NewTrackAdded() and
	/// NewCareerLevelsAdded(); none takes a count, so the wording stays as written.
	/// </summary>
	public string NewVehicleAdded() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NEW VEHICLE ADDED.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YENİ ARABA EKLENDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NEUES FAHRZEUG HINZUGEFÜGT.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "NOUVEAU VÉHICULE AJOUTÉ.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "SE AGREGÓ UN NUEVO VEHÍCULO.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VEÍCULO NOVO ADICIONADO.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VEÍCULO NOVO ADICIONADO.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ДОБАВЛЕН НОВЫЙ АВТО.";
		}
		return text;
	}
	
	/// <summary>
	/// Fixed sentence ending in a period; branch 3 returns "QUELQUES BOGUES CORRIGÉS.".
	/// </summary>
	public string BugsFixed() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "SOME OF BUGS FIXED.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BAZI HATALAR GİDERİLDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "EINIGE PROBLEME BEHOBEN.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "QUELQUES BOGUES CORRIGÉS.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "SE REPARARON ALGUNOS DESPERFECTOS.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "ALGUNS ERROS FORAM CORRIGIDOS.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "ALGUNS ERROS FORAM CORRIGIDOS.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ИСПРАВЛЕНЫ НЕКОТОРЫЕ ОШИБКИ.";
		}
		return text;
	}
	
	/// <summary>
	/// Fixed sentence; branch 4 returns "SE AGREGÓ UNA PISTA.".
	/// </summary>
	public string NewTrackAdded() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NEW TRACK ADDED.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YENİ YOL EKLENDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NEUER TRACK HINZUGEFÜGT.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "NOUVELLE PISTE AJOUTÉE.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "SE AGREGÓ UNA PISTA.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "NOVA PISTA ADICIONADA.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "NOVA PISTA ADICIONADA.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ДОБАВЛЕНА НОВАЯ ГОНОЧНАЯ ТРАССА.";
		}
		return text;
	}

	/// <summary>
	/// Fixed sentence; branch 2 returns "NEUE KARRIERE LEVELS HINZUGEFÜGT.".
	/// </summary>
	public string NewCareerLevelsAdded() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NEW CAREER LEVELS ADDED.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YENİ KARİYER BÖLÜMLERİ EKLENDİ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "NEUE KARRIERE LEVELS HINZUGEFÜGT.";
		}else if (PlayerData.Instance.Language == 3) {
			text = "NOUVEAUX NIVEAUX DE CARRIÈRE AJOUTÉS.";
		}else if (PlayerData.Instance.Language == 4) {
			text = "SE AGREGARON NUEVOS NIVELES DE CARRERA.";
		}else if (PlayerData.Instance.Language == 5) {
			text = "NOVOS NÍVEIS DE CARREIRA ADICIONADOS.";
		}else if (PlayerData.Instance.Language == 6) {
			text = "NOVOS NÍVEIS DE CARREIRA ADICIONADOS.";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ДОБАВЛЕНЫ НОВЫЕ УРОВНИ КАРЬЕРЫ.";
		}
		return text;
	}
	
	/// <summary>
	/// Branches 1 to 7 escape the quotation marks with \", so their text contains literal double
	/// quotes around the title; branch 0 has none.
	/// </summary>
	public string ThankYouForPlayingRacingLimits() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "THANK YOU FOR PLAYING RACING LIMITS.";
		}else if (PlayerData.Instance.Language == 1) {
			text = "\"RACING LIMITS\" OYNADIĞINIZ İÇİN TEŞEKKÜR EDERİZ.";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DANKE FÜRS SPIELEN VIN \"RACING LIMITS\".";
		}else if (PlayerData.Instance.Language == 3) {
			text = "MERCI D'AVOIR JOUER LES \"RACING LIMITS\".";
		}else if (PlayerData.Instance.Language == 4) {
			text = "GRACIAS POR JUGAR A \"RACING LIMITS\".";
		}else if (PlayerData.Instance.Language == 5) {
			text = "OBRIGADO POR JOGAR \"RACING LIMITS\".";
		}else if (PlayerData.Instance.Language == 6) {
			text = "OBRIGADO POR JOGAR \"RACING LIMITS\".";
		}else if (PlayerData.Instance.Language == 7) {
			text = "БЛАГОДАРИМ ВАС ЗА ИГРУ \"RACING LIMITS\"";
		}
		return text;
	}

	/// <summary>
	/// Plain lookup; branch 1 returns "PAYLAŞ" and branch 3 "PARTAGER".
	/// </summary>
	public string Share() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "SHARE";
		}else if (PlayerData.Instance.Language == 1) {
			text = "PAYLAŞ";
		}else if (PlayerData.Instance.Language == 2) {
			text = "TEILEN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PARTAGER";
		}else if (PlayerData.Instance.Language == 4) {
			text = "COMPARTIR";
		}else if (PlayerData.Instance.Language == 5) {
			text = "COMPARTILHAR";
		}else if (PlayerData.Instance.Language == 6) {
			text = "COMPARTILHAR";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ПОДЕЛИТЕСЬ";
		}
		return text;
	}

	/// <summary>
	/// Fixed line with no inserted values; branch 4 returns "¡MIRA ESTO !".
	/// </summary>
	public string TakeLookAtThis() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "TAKE LOOK AT THIS !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "ŞU OYUNA BAK !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "SCHAU DIR DAS AN !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "REGARDEZ CECI !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡MIRA ESTO !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "OLHA ISSO !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "OLHA ISSO !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЗГЛЯНИТЕ НА ЭТО !";
		}
		return text;
	}

	/// <summary>
	/// Fixed message; branch 4 returns "¡NO HAY CONEXIÓN !" and branches 5 and 6 "SEM LIGAÇÃO !".
	/// </summary>
	public string NoConnection() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "NO CONNECTION !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "BAĞLANTI YOK !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "KEINE VERBINDUNG !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "PAS DE CONNEXION !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡NO HAY CONEXIÓN !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "SEM LIGAÇÃO !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "SEM LIGAÇÃO !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕТ СОЕДИНЕНИЯ !";
		}
		return text;
	}

	/// <summary>
	/// Fixed requirement message; the service names are written into the literals, so no caller
	/// input reaches this text.
	/// </summary>
	public string YouNeedToBeConnected() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "YOU NEED TO BE CONNECTED TO INTERNET AND GOOGLE PLAY";
		}else if (PlayerData.Instance.Language == 1) {
			text = "İNTERNETE VE PLAY OYUNLARA BAĞLI OLMANIZ GEREKİYOR";
		}else if (PlayerData.Instance.Language == 2) {
			text = "DU MUSST NICHT MIT DEM INTERNET ODER GOOGLE PLAY VERBUNDEN SEIN";
		}else if (PlayerData.Instance.Language == 3) {
			text = "VOUS DEVEZ ÊTRE CONNECTÉ À INTERNET ET GOOGLE PLAY";
		}else if (PlayerData.Instance.Language == 4) {
			text = "DEBES ESTAR CONECTADO A INTERNET Y A GOOGLE PLAY";
		}else if (PlayerData.Instance.Language == 5) {
			text = "VOCÊ PRECISA ESTAR CONECTADO À INTERNET E NO GOOGLE PLAY";
		}else if (PlayerData.Instance.Language == 6) {
			text = "VOCÊ PRECISA ESTAR CONECTADO À INTERNET E NO GOOGLE PLAY";
		}else if (PlayerData.Instance.Language == 7) {
			text = "НЕОБХОДИМО НАЛИЧИЕ ПОДКЛЮЧЕНИЯ К СЕТИ ИНТЕРНЕТ И СЕРВИСАМ GOOGLE PLAY";
		}
		return text;
	}
	
	/// <summary>
	/// Objective text like ReachCheckpointsInTime(), with no time or count inserted; branch 4
	/// returns "¡GANAR LA CARRERA !".
	/// </summary>
	public string WinTheRace() {
		string text = string.Empty;
		if (PlayerData.Instance.Language == 0) {
			text = "WIN THE RACE !";
		}else if (PlayerData.Instance.Language == 1) {
			text = "YARIŞI KAZAN !";
		}else if (PlayerData.Instance.Language == 2) {
			text = "GEWINNE DAS RENNEN !";
		}else if (PlayerData.Instance.Language == 3) {
			text = "GAGNEZ LA COURSE !";
		}else if (PlayerData.Instance.Language == 4) {
			text = "¡GANAR LA CARRERA !";
		}else if (PlayerData.Instance.Language == 5) {
			text = "GANHAR A CORRIDA !";
		}else if (PlayerData.Instance.Language == 6) {
			text = "GANHAR A CORRIDA !";
		}else if (PlayerData.Instance.Language == 7) {
			text = "ВЫИГРАЙТЕ ГОНКУ !";
		}
		return text;
	}
}
