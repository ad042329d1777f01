/*
 * Plays music and sound effects through MasterAudio behind a singleton created on first use. On
 * first access it reads the music and sound switches from PlayerPrefs. Every effect method checks
 * isPlaySound before calling MasterAudio, so turning sound off silences each effect played through
 * this class. Background music runs through the playlist controller named PlaylistController,
 * which switches between the HomeMusic and InGameMusic playlists, and isPlayMusicHome records
 * which one was last started. Castle hits and enemy deaths pick their sound names by a rotating
 * counter or by ID.
 */
using DarkTonic.MasterAudio;
using solrezo.Character;
using UnityEngine;

namespace solrezo
{
    public class SoundManager
    {
        /// <summary>
        /// Each value is passed to MasterAudio as a sound group name, so it must match a configured
        /// group exactly, including spaces, case and suffixes such as (3).
        /// </summary>
        public static string ButtonClick = "button_click";
        public static string EndPieceSound = "Shuffer";
        public static string PieacePick = "PieacePick";
        public static string OnBottom = "on_bottom";
        public static string StarExplore = "StarExplore";
        public static string LevelFinish = "levelFinish";
        public static string LevelReplay = "replay";
        public static string PieaceSelect = "select_piece";
        public static string Shoot_test = "Hand2";
        public static string Enemy_Normal_Move = "foot_step";
        public static string Arrow_Shoot = "arrow_shoot";
        
        public static string EnterGame = "Enter_game_Sfx";
        public static string Back = "Back";
        public static string BeingHit = "beinghit";
        public static string BonusVideo = "BonusVideo";
        public static string Buy = "buy";
        public static string Change_tab = "Change_tab";
        public static string Close_screen_sfx = "Close_screen_sfx";
        public static string Close_sfx = "Close_sfx";
        public static string CoinInGame = "Coins ingame";
        public static string CollectReward = "Collect reward";
        public static string Craft_Hit_sfx = "craft_hit_sfx";
        public static string Craft_sfx = "Craft_sfx";
        public static string Equip_Ally_sfx = "Equip_Ally_sfx";
        public static string Equip_sfx = "Equip_sfx";
        public static string EvolutionSound = "Evolution Sound";
        public static string Failed_Equip_sfx = "Failed_Equip_sfx";
        public static string Hero_01_attack_sfx = "hero_01_attack_sfx";
        public static string LevelUpItem = "Level up item";
        public static string OpenBox = "Open box";
        public static string Open_Screen_sfx = "Open_Screen_sfx";
        public static string Raid = "Raid";
        public static string Sell = "Sell";
        public static string skill_1_02 = "skill 1_ 02";
        public static string YouLose = "You Lose (3)";
        public static string YouWin = "You Win (5)";


        /// <summary>
        /// Names for castle hits and enemy deaths, used by PlaySoundCastleAttack and
        /// PlaySoundEnemyDie.
        /// </summary>
        public static string GnollDie = "Gnom die";
        public static string CastleHit1 = "rock_impact_small_hit_01";
        public static string CastleHit2 = "rock_impact_small_hit_02";
        public static string CastleHit3 = "rock_impact_small_hit_03";
        public static string Thorn_Attack = "Thorn attack";
        public static string Thorn_Die = "thorn die";
        public static string TurtleDie = "Tutle die";
        public static string VultureDie = "Vulture die";
        public static string WolfDie = "wolf die";


        public static string BanditDie = "Bandit die";
        public static string FrogDie = "Frog die";
        public static string GargoyleDie = "Gargoyle die";
        public static string GhoulDie = "Ghoul die";
        public static string GiantBatDie = "Giant bat die";
        public static string GiantSpider = "Giant spider";
        public static string GoblinDie = "Goblin die";
        public static string HarpydDie = "harpy die";
        public static string LizardRiderDie = "lizard_rider die";
        public static string OrcdDie = "Orc die";
        public static string OrcRiderDie = "orc rider die";
        public static string SandWariordDie = "sand warior die";
        public static string SnakeDie = "snake_die";
        public static string Shadow_Archer = "shadow archer";
        
        
        /// <summary>
        /// Both start enabled. Assigning them does not write PlayerPrefs, and GetInstance reads the
        /// stored values only when the singleton is created.
        /// </summary>
        public bool isPlayMusic = true;
        public bool isPlaySound = true;
        
        private static SoundManager instance;

        /// <summary>
        /// A missing key falls back to 1, so both are on at first run, and any stored value other
        /// than 1 turns them off.
        /// </summary>
        public static SoundManager GetInstance()
        {
            if (instance == null)
            {
                // Created as a plain object with no scene object needed, since the class is not a
                // MonoBehaviour.
                instance = new SoundManager();
                instance.isPlayMusic = PlayerPrefs.GetInt("music_enabled", 1) == 1;
                instance.isPlaySound = PlayerPrefs.GetInt("sound_enabled", 1) == 1;
            }
            return instance;
        }
        
        /// <summary>
        /// Starts whichever playlist isPlayMusicHome selects: HomeMusic at volume 1, or InGameMusic
        /// at volume 0.5 set after the playlist starts.
        /// </summary>
        public void PlayBgMusic()
        {
            if (isPlayMusicHome)
            {
                // The volume is set back to 1 before home music because the in-game branch lowers
                // it to 0.5.
                PlaylistController.InstanceByName("PlaylistController").PlaylistVolume = 1;
                PlaylistController.InstanceByName("PlaylistController").StartPlaylist("HomeMusic");
            }
            else
            {
                PlaylistController.InstanceByName("PlaylistController").StartPlaylist("InGameMusic");
                PlaylistController.InstanceByName("PlaylistController").PlaylistVolume = 0.5f;
            }
        }
        
        /// <summary>
        /// Pauses whatever the music setting is.
        /// </summary>
        public void PauseSound()
        {
            PlaylistController.InstanceByName("PlaylistController").PausePlaylist();
        }

        /// <summary>
        /// Unpauses only when music is enabled, so with music off a paused playlist stays paused.
        /// </summary>
        public void ResumeSound()
        {
            if (isPlayMusic)
            {
                PlaylistController.InstanceByName("PlaylistController").UnpausePlaylist();
            }
        }

        /// <summary>
        /// Fire-and-forget 2D playback, so nothing is kept to stop the sound later.
        /// </summary>
        public void PlayButtonClick()
        {
            // The flag is checked on every call, so changing isPlaySound takes effect on the next
            // sound.
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(ButtonClick);
            }
        }
        
        public void PlayEndPieceSound()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(EndPieceSound);
            }
        }
        
        public void PlaysoundPiecePick()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(PieacePick);
            }
        }
        
        public void PlaysoundOnBottom()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(OnBottom);
            }
        }
        
        public void PlaysoundLevelFinish()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(LevelFinish);
            }
        }
        
        public void PlaysoundStarExplore()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(StarExplore);
            }
        }
        
        public void PlaysoundLevelReplay()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(LevelReplay);
            }
        }

        public void PlaysoundSelectPieace()
        {
            if (this.isPlaySound)
            {
                MasterAudio.PlaySoundAndForget(PieaceSelect);
            }
        }
        
        /// <summary>
        /// Does nothing when the hero is null. Archer, Knight and Magic all play the same attack
        /// sound at the given transform at volume 0.5, and any other type is silent.
        /// </summary>
        public void PlaySoundShoot(CharacterModel curHero, Transform trans)
        {
            if (this.isPlaySound && curHero != null)
            {
                 switch(curHero.characterTypes)
                 { 
                        case CharacterType.Archer:
                         MasterAudio.PlaySound3DAtTransform(Hero_01_attack_sfx,trans,0.5f);
                         break;
                         case CharacterType.Knight:
                          MasterAudio.PlaySound3DAtTransform(Hero_01_attack_sfx,trans,0.5f);
                         break;
                         case CharacterType.Magic:
                          MasterAudio.PlaySound3DAtTransform(Hero_01_attack_sfx,trans,0.5f);
                         break;
                         
                        default:
                        break;
                 }
                
                 
            }
        }
        
        /// <summary>
        /// Footstep played at the enemy's transform at full volume.
        /// </summary>
        public void PlaySoundEnemyMove(Transform trans)
        {
            if (isPlaySound)
            {
                MasterAudio.PlaySound3DAtTransform(Enemy_Normal_Move,trans,1f);
            }
        }
        
        /// <summary>
        /// Plays any named group without position at the given volume, 1 by default.
        /// </summary>
        public void PlaySound(string sound, float volume = 1f)
        {
            if (isPlaySound)
            {
                MasterAudio.PlaySound(sound,volume);
            }
        }
        
        public void PlaySoundWithLoop(string sound,int numbloop = 1)
        {
            if (isPlaySound)
            {
                MasterAudio.PlaySound(sound);
            }
        }
        
        /// <summary>
        /// Positional playback at the given transform.
        /// </summary>
        public void PlaySoundAtPoint(string sound, Transform trans, float volume = 1F)
        {
            if (isPlaySound)
            {
                MasterAudio.PlaySound3DAtTransform(sound,trans,volume);
            }
        }
        
        /// <summary>
        /// Starts false, so the first PlayBackgroundMusicOutGame starts home music.
        /// PlayBackgroundMusicInGame does nothing until home music has been started once.
        /// </summary>
        bool isPlayMusicHome;
        /// <summary>
        /// Skips when music is off or home music is already running. Otherwise it stops the
        /// playlists first, so only the home playlist is left playing.
        /// </summary>
        public void PlayBackgroundMusicOutGame()
        {
            if (isPlayMusic == true && isPlayMusicHome == false)
            {
                isPlayMusicHome = true;
                // StopAllPlaylists stops every MasterAudio playlist, not only the named
                // controller.
                MasterAudio.StopAllPlaylists();
                PlaylistController.InstanceByName("PlaylistController").StartPlaylist("HomeMusic");
            }
        }
        
        /// <summary>
        /// The reverse of the home switch: it acts only when home music was last started, and with
        /// music off the flag stays unchanged.
        /// </summary>
        public void PlayBackgroundMusicInGame()
        {
            if (isPlayMusic == true && isPlayMusicHome == true)
            {
                isPlayMusicHome = false;
                MasterAudio.StopAllPlaylists();
                PlaylistController.InstanceByName("PlaylistController").StartPlaylist("InGameMusic");
            }
        }

        /// <summary>
        /// Counts castle hits for the life of the singleton, and nothing here resets it.
        /// </summary>
        int numbCastlAttack = 0;
        
        public void PlaySoundCastleAttack()
        {
            // Returns before counting, so hits while sound is off do not move the rotation on.
            if (!isPlaySound)
            {
                return;
            }

            // The counter goes up before the sound is chosen, so the first hit plays CastleHit2,
            // not CastleHit1.
            numbCastlAttack += 1;
            // Rotates through the three hit sounds. The first call makes the counter 1, so type =
            // 1 % 3 + 1 = 2 and CastleHit2 plays, and the next call gives 3 and CastleHit3. The
            // third call gives 3 % 3 + 1 = 1 and CastleHit1.
            int type = numbCastlAttack % 3 + 1;
            switch (type)
            {
                case 1:
                    MasterAudio.PlaySound(CastleHit1);
                    break;
                case 2:
                    MasterAudio.PlaySound(CastleHit2);
                    break;
                case 3:
                    MasterAudio.PlaySound(CastleHit3);
                    break;
            }
        }

        /// <summary>
        /// Maps enemy IDs 1 to 20 to death sounds played at the enemy's transform, and IDs outside
        /// that range play nothing.
        /// </summary>
        public void PlaySoundEnemyDie(int enemyID, Transform trans)
        {
            if (!isPlaySound)
            {
                return;
            }

            // Volume is 0.7 for every ID except 4, which plays WolfDie at 1. IDs 18 and 19 both
            // use OrcRiderDie, 6 uses GiantSpider and 13 uses Shadow_Archer.
            switch (enemyID)
            {
                case 1:
                        MasterAudio.PlaySound3DAtTransform(GnollDie, trans, 0.7f);
                    break;
                case 2:
                        MasterAudio.PlaySound3DAtTransform(Thorn_Die, trans, 0.7f);
                    break;
                case 3:
                        MasterAudio.PlaySound3DAtTransform(TurtleDie, trans, 0.7f);
                    break;
                case 4:
                        MasterAudio.PlaySound3DAtTransform(WolfDie, trans, 1f);
                    break;
                case 5:
                        MasterAudio.PlaySound3DAtTransform(VultureDie, trans, 0.7f);
                    break;
                case 6:
                        MasterAudio.PlaySound3DAtTransform(GiantSpider, trans, 0.7f);
                    break;
                case 7:
                        MasterAudio.PlaySound3DAtTransform(GargoyleDie, trans, 0.7f);
                    break;

                case 8:
                        MasterAudio.PlaySound3DAtTransform(FrogDie, trans, 0.7f);
                    break;
                case 9:
                        MasterAudio.PlaySound3DAtTransform(SnakeDie, trans, 0.7f);
                    break;
                case 10:
                        MasterAudio.PlaySound3DAtTransform(GhoulDie, trans, 0.7f);
                    break;

                case 11:
                        MasterAudio.PlaySound3DAtTransform(BanditDie, trans, 0.7f);
                    break;

                case 12:
                        MasterAudio.PlaySound3DAtTransform(HarpydDie, trans, 0.7f);
                    break;

                case 13:
                        MasterAudio.PlaySound3DAtTransform(Shadow_Archer, trans, 0.7f);
                    break;

                case 14:
                        MasterAudio.PlaySound3DAtTransform(SandWariordDie, trans, 0.7f);
                    break;

                case 15:
                        MasterAudio.PlaySound3DAtTransform(LizardRiderDie, trans, 0.7f);
                    break;

                case 16:
                        MasterAudio.PlaySound3DAtTransform(GoblinDie, trans, 0.7f);
                    break;

                case 17:
                        MasterAudio.PlaySound3DAtTransform(OrcdDie, trans, 0.7f);
                    break;

                case 18:
                        MasterAudio.PlaySound3DAtTransform(OrcRiderDie, trans, 0.7f);
                    break;

                case 19:
                        MasterAudio.PlaySound3DAtTransform(OrcRiderDie, trans, 0.7f);
                    break;

                case 20:
                        MasterAudio.PlaySound3DAtTransform(GiantBatDie, trans, 0.7f);
                    break;
            }
        }
    }
}
