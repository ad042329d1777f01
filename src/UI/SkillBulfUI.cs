/*
 * Runs a hero's area attack in two phases. SetAoeSkillData must come first: it stores the hero
 * data and the caller, and sizes the red range circle and the particle radius by atkRange.
 * ShowAoeSkillData swaps the circle for the effect and starts HideAoeSkill. After 0.5 s, that hits
 * each collider within atkRange that is on the Enemy layer, is tagged Enemy and has an Enemy
 * component, and starts the skill cooldown. After another 0.5 s it deactivates this object and
 * resets both visuals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using solrezo.Character;
using solrezo.enemy;
using solrezo.DataManager;
using solrezo.Items;

namespace solrezo.UI {
    public class SkillBulfUI : MonoBehaviour {
        [SerializeField]
        GameObject redCycle;
        [SerializeField]
        GameObject aoeSkill;
        [SerializeField]
        ParticleSystem aoeParticle;

        HeroDataModel _skillDataModel;
        SkillHeroInGameUI skillHeroUI;

        public void SetAoeSkillData(HeroDataModel skillDataModel, SkillHeroInGameUI _skillInGame)
        {
            _skillDataModel = skillDataModel;
            this.skillHeroUI = _skillInGame;
            redCycle.SetActive(true);
            aoeSkill.SetActive(false);
            redCycle.transform.localScale = new Vector3(1, 1, 1) * _skillDataModel.atkRange;
            var _shape = aoeParticle.shape;
            _shape.radius = _skillDataModel.atkRange;
        }

        public void ShowAoeSkillData()
        {
            redCycle.SetActive(false);
            aoeSkill.SetActive(true);
            StartCoroutine(HideAoeSkill());
        }

        IEnumerator HideAoeSkill()
        {
            // The center is taken before the wait, so moving the object during the first half
            // second does not move the hit area.
            Vector2 center = this.gameObject.transform.position;
            yield return new WaitForSeconds(0.5f);

            // Shifting 1 left by the layer index turns the layer into the bitmask the overlap
            // query expects.
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(new Vector2(center.x, center.y), _skillDataModel.atkRange, 1<<LayerMask.NameToLayer("Enemy"));
            skillHeroUI.CoundownSkill();
            for (int i = 0; i < hitColliders.Length; i++)
            {

                if (hitColliders[i].tag == "Enemy" && hitColliders[i].gameObject.GetComponent<Enemy>() != null)
                {
                    hitColliders[i].gameObject.GetComponent<Enemy>().AttachByHero(_skillDataModel,true);
                }

            }
            yield return new WaitForSeconds(0.5f);
            // The visuals are reset after deactivation so the next activation starts with the
            // range circle shown.
            this.gameObject.SetActive(false);
            redCycle.SetActive(true);
            aoeSkill.SetActive(false);
        }

    }
}
