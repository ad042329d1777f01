/*
 * Places one ally hero in its slot and passes combat orders to it. SetAlliesHero clones the
 * support prefab chosen by the hero's charID, parents it under this slot at the slot's position,
 * and keeps its SupportHeroInGameController. Every later call goes through that controller.
 * UsedSkillBulf and StunHero do nothing while no hero has been set, but GetHeroDataModel and
 * Attack need SetAlliesHero to have run first.
 */
using UnityEngine;
using DevionGames;
using solrezo.Character;
using solrezo.DataManager;
using solrezo.enemy;

namespace solrezo.BaseController
{
    public class AlliesHeroIngame : MonoBehaviour
    {

        private CharacterModel curHero;
        [HideInInspector]
        public SupportHeroInGameController heroController;

        private GameObject alliesHero;
        public int slotID;

        public HeroDataModel GetHeroDataModel() {
            return heroController.GetHeroDataModel();
        }

        public void SetAlliesHero(CharacterModel _hero){
            curHero = _hero;
            // The prefab comes from the shared support-prefab registry keyed by the hero's charID,
            // so each call makes a new clone and replaces the reference held here.
            alliesHero = Instantiate(PrefabsInGame.GetInstance().GetPrefabsSupport(curHero.charID));
            alliesHero.gameObject.SetActive(true);
            alliesHero.transform.SetParent(gameObject.transform);
            // Sets the world position after parenting, so the clone sits exactly on this slot.
            alliesHero.transform.position = transform.position;
            heroController = alliesHero.GetComponent<SupportHeroInGameController>();
            heroController.SetAlliesHero(_hero);
        }

        /// <summary>
        /// The direction argument is not used; the controller aims at the enemy itself.
        /// </summary>
        public void Attack(Vector2 direction, Enemy enemy) {
           heroController.AttachNormal(enemy);
        }

        public void UsedSkillBulf(HeroDataModel _skillBulfData) {
            if(heroController != null){            
                heroController.UsedSkillBulf(_skillBulfData);
            }
        }

        public void TakePassiveBuff(SkillModel skill) {

        }

        public void StunHero(float time) {
            if(heroController != null)
            {
                heroController.StunHero(time);
            }
        }
    }
}
