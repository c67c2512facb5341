// Stand-in for the Google Play Games plugin's saved games: each game is a file under Application.persistentDataPath/SavedGames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SelectUIStatus { SavedGameSelected = 1, UserClosedUI = 2 }
	public enum DataSource { ReadNetworkOnly = 2 }
	public enum ConflictResolutionStrategy { UseLongestPlaytime = 1 }
	public enum SavedGameRequestStatus { Success = 1 }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		public string Description;
		public byte[] PngCoverImage;

		public class Builder
		{
			SavedGameMetadataUpdate mUpdate;
			public Builder WithUpdatedDescription(string description) { mUpdate.Description = description; return this; }
			public Builder WithUpdatedPngCoverImage(byte[] png) { mUpdate.PngCoverImage = png; return this; }
			public SavedGameMetadataUpdate Build() { return mUpdate; }
		}
	}

	public interface ISavedGameClient
	{
		void ShowSelectSavedGameUI(string title, uint maxDisplayed, bool allowCreate, bool allowDelete, Action<SelectUIStatus, ISavedGameMetadata> callback);
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback);
		void CommitUpdate(ISavedGameMetadata game, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	/// <summary>A game is NAME.sav (its data) and NAME.txt (its description); one never committed has the description "(null)".</summary>
	public class SavedGameClient : ISavedGameClient
	{
		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public string Description { get { string f = PathOf(Filename, ".txt"); return File.Exists(f) ? File.ReadAllText(f) : "(null)"; } }
		}

		static DirectoryInfo Folder { get { return Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "SavedGames")); } }

		static string PathOf(string name, string extension) { return Path.Combine(Folder.FullName, name + extension); }

		/// <summary>The player picks the last saved game, or a new one when there is none.</summary>
		public void ShowSelectSavedGameUI(string title, uint maxDisplayed, bool allowCreate, bool allowDelete, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			var last = Folder.GetFiles("*.sav").OrderBy(f => f.LastWriteTimeUtc).LastOrDefault();
			callback(SelectUIStatus.SavedGameSelected, new Metadata { Filename = last == null ? string.Empty : Path.GetFileNameWithoutExtension(last.Name) });
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
		}

		public void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
		{
			callback(SavedGameRequestStatus.Success, File.ReadAllBytes(PathOf(game.Filename, ".sav")));
		}

		public void CommitUpdate(ISavedGameMetadata game, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			File.WriteAllBytes(PathOf(game.Filename, ".sav"), data);
			File.WriteAllText(PathOf(game.Filename, ".txt"), update.Description ?? string.Empty);
			callback(SavedGameRequestStatus.Success, game);
		}
	}
}
