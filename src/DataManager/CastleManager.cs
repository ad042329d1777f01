/*
 * Tracks the player's castle. On first access it loads the castle catalog from a game text asset
 * and takes the database connection from PlayerManager. GetCastleData then copies the saved castle
 * row into the matching catalog entry and turns the four saved support hero IDs into hero models
 * keyed by slot 1 to 4. Both hero dictionaries stay empty until GetCastleData runs. ResetData
 * writes default values to the saved row and drops the singleton.
 */
using System.Collections.Generic;
using solrezo.Character;
using solrezo.model;
using FullSerializer;

namespace solrezo.DataManager
{	
	public class CastleManager 
{
		private static CastleManager instance;

public CastleDBModel curCastleDBModel;
public CastleModel curCastleModel;
DataService ds;
private ListCastle listCastle { get; set; }
Dictionary<int,CharacterModel> listSupportHero = new Dictionary<int, CharacterModel>();

Dictionary<int,CharacterModel> listSupportHeroTutorial = new Dictionary<int, CharacterModel>();

		/// <summary>
		/// Returns the live dictionary, so callers see later changes to it.
		/// </summary>
		public Dictionary<int, CharacterModel> GetListSupportHero()
		{
			return listSupportHero;
		}


		public Dictionary<int, CharacterModel> GetListSupportHeroTutorial()
		{
			return listSupportHeroTutorial;
		}

		public ListCastle GetlistCastle ()
		{
				return listCastle;
		}

		public static CastleManager GetInstance()
		{
			if (instance == null) {
				instance = new CastleManager ();
				fsSerializer fs = new fsSerializer ();
				instance.listCastle = FileUtils.LoadJsonFileWithtextAsset<ListCastle>(fs,GameTextAssets.GetInstance ().GetGameCastle());
				instance.ds = PlayerManager.GetInstance().ds;
			}
			return instance;
		}

		/// <summary>
		/// The body runs only while no castle row is loaded. Each row read overwrites the previous
		/// one, so the final row is used.
		/// </summary>
		public void GetCastleData()
		{
			if (curCastleDBModel == null)
			{
				foreach (CastleDBModel _castle in ds._connection.Table<CastleDBModel> ()) 
				{
					curCastleDBModel = _castle;
				}

				// Expects the catalog to hold a castle whose castleId equals the saved id. That
				// catalog entry is then changed to carry the saved level and heroes.
				for (int i = 0; i < listCastle.listCastle.Count; i++) 
				{
					if (curCastleDBModel.id == listCastle.listCastle [i].castleId) 
					{
						curCastleModel = listCastle.listCastle [i];
						break;
					}
				}

				curCastleModel.level = curCastleDBModel.level;	
				curCastleModel.slotCastle = curCastleDBModel.heroes;
				
				// Slots are 1 = leftHero1, 2 = rightHero1, 3 = leftHero2 and 4 = rightHero2, and a
				// value of 0 or less leaves a slot empty. For example, leftHero1 = 5 with the rest
				// 0 fills only slot 1, with ally hero 5.
				Dictionary<int,int> posSupHero = new Dictionary<int, int>();

				if(curCastleDBModel.leftHero1 > 0)
				{
					posSupHero [1] = curCastleDBModel.leftHero1;
				}

				if(curCastleDBModel.rightHero1 > 0)
				{
					posSupHero [2] = curCastleDBModel.rightHero1;
				}

				if (curCastleDBModel.leftHero2 > 0)
				{
					posSupHero [3] = curCastleDBModel.leftHero2;
				}

				if (curCastleDBModel.rightHero2 > 0)
				{
					posSupHero [4] = curCastleDBModel.rightHero2;
				}
				
				// The tutorial slots always hold ally heroes 9, 6, 7 and 8, whatever the saved row
				// contains.
				listSupportHeroTutorial[1] = GameDataManager.GetInstance().GetAlliesHeroWithID(9);
				listSupportHeroTutorial[2] = GameDataManager.GetInstance().GetAlliesHeroWithID(6);
				listSupportHeroTutorial[3] = GameDataManager.GetInstance().GetAlliesHeroWithID(7);				
				listSupportHeroTutorial[4] = GameDataManager.GetInstance().GetAlliesHeroWithID(8);
				
				if (posSupHero.ContainsKey(1))
				{
					CharacterModel characterModel1 = GameDataManager.GetInstance().GetAlliesHeroWithID(posSupHero[1]);
					// Each resolved hero is flagged as equipped before it goes into its slot.
					characterModel1.equip = true;
					listSupportHero [1] = characterModel1;
				}
				if (posSupHero.ContainsKey (2))
				{
					CharacterModel characterModel2 = GameDataManager.GetInstance().GetAlliesHeroWithID(posSupHero[2]);
					characterModel2.equip = true;
					listSupportHero [2] = characterModel2;
				}
				if (posSupHero.ContainsKey (3))
				{
					CharacterModel characterModel3 = GameDataManager.GetInstance().GetAlliesHeroWithID(posSupHero[3]);
					characterModel3.equip = true;
					listSupportHero [3] = characterModel3;
				}
				if (posSupHero.ContainsKey(4))
				{
					CharacterModel characterModel4 = GameDataManager.GetInstance().GetAlliesHeroWithID(posSupHero[4]);
					characterModel4.equip = true;
					listSupportHero [4] = characterModel4;
				}
			}
		}

public void UpdateCastle(CastleDBModel _Castle)
{
	if (ds != null)
	{
		ds._connection.Update(_Castle);
	}
}

		public void ResetData()
		{
			curCastleDBModel.level = 1;
			curCastleDBModel.heroes = "";
			curCastleDBModel.leftHero1 = curCastleDBModel.rightHero1 = curCastleDBModel.leftHero2 = curCastleDBModel.rightHero2 = 0;
			
			listSupportHero.Clear();
			UpdateCastle(curCastleDBModel);
			// With the singleton cleared, the next GetInstance reloads the catalog, and
			// GetCastleData must be called again to fill the slots.
			instance = null;
		}


	}
}
