using System;
using solrezo.BaseController;
using solrezo.hero;
using solrezo.UI;
using UnityEngine;

namespace solrezo.Character
{
    /// <summary>
    /// Casts the main hero's skills from the skill buttons or the auto-skill: at once, or after
    /// aiming a line (skill 1) or an area (skill 3, with SkillBulfUI) with a tap on the play area;
    /// aiming runs in slow motion and the cast restores normal time. Raises UsedSkill1/2/3.
    /// </summary>
    public class SkillIngameController : MonoBehaviour
    {
        private enum AimMode
        {
            None,
            Line,
            Aoe
        }

        public event Action<Vector2> UsedSkill1;
        public event Action UsedSkill2;
        public event Action<Vector2> UsedSkill3;

        [SerializeField] private SkillBulfUI _skillAoe;
        private AimMode _aimMode = AimMode.None;
        private SkillHeroInGameUI _aoeUI;

        private MainHeroIngameController Hero()
        {
            return FindObjectOfType<MainHeroIngameController>();
        }

        private Vector2 DirectionTo(Vector2 point)
        {
            return point - (Vector2)Hero().transform.position;
        }

        /// <summary>
        /// Toward the nearest enemy in the attack area, else straight up.
        /// </summary>
        private Vector2 DirectionToNearest()
        {
            var enemy = GamePlayController.GetInstance().EnemyOnRange.GetNearestEnemy(Hero().transform.position);
            return enemy != null ? DirectionTo(enemy.transform.position) : Vector2.up;
        }

        public void AutoUsedSkill1(GameObject enemy)
        {
            UsedSkill1?.Invoke(DirectionTo(enemy.transform.position));
        }

        public void AutoUsedSkill2(GameObject enemy)
        {
            UsedSkill2?.Invoke();
        }

        /// <summary>
        /// Hero 1 drops its area skill on the enemy; hero 2's cooldown, which the button defers,
        /// starts with the cast.
        /// </summary>
        public void AutoUsedSkill3(GameObject enemy, CharacterModel hero, SkillHeroInGameUI ui)
        {
            if (hero.charID == 1)
            {
                DropAoe(enemy.transform.position, ui);
            }
            UsedSkill3?.Invoke(DirectionTo(enemy.transform.position));
            if (hero.charID == 2)
            {
                ui.CoundownSkill();
            }
        }

        public void UseSkill1Action()
        {
            UsedSkill1?.Invoke(DirectionToNearest());
        }

        public void UsedLineSkill()
        {
            _aimMode = AimMode.Line;
        }

        public void UseSkill2Action()
        {
            UsedSkill2?.Invoke();
        }

        public void UsedSkillAoe(CharacterModel hero, SkillHeroInGameUI ui)
        {
            _aimMode = AimMode.Aoe;
            _aoeUI = ui;
            _skillAoe.gameObject.SetActive(true);
            _skillAoe.SetAoeSkillData(Hero().GetSkillDataModel(3), ui);
        }

        public void UseSkill3Action()
        {
            UsedSkill3?.Invoke(DirectionToNearest());
        }

        private void DropAoe(Vector2 point, SkillHeroInGameUI ui)
        {
            _skillAoe.gameObject.SetActive(true);
            _skillAoe.transform.position = point;
            _skillAoe.SetAoeSkillData(Hero().GetSkillDataModel(3), ui);
            _skillAoe.ShowAoeSkillData();
        }

        /// <summary>
        /// While aiming, the area marker follows the finger; releasing it casts at that point.
        /// </summary>
        void Update()
        {
            if (_aimMode == AimMode.None)
            {
                return;
            }
            Vector2 point = GamePlayController.GetInstance().GameCamera.ScreenToWorldPoint(Input.mousePosition);
            if (_aimMode == AimMode.Aoe)
            {
                _skillAoe.transform.position = point;
            }
            if (!Input.GetMouseButtonUp(0))
            {
                return;
            }
            var mode = _aimMode;
            _aimMode = AimMode.None;
            GamePlayController.GetInstance().SetTimeScale(1f);
            if (mode == AimMode.Line)
            {
                UsedSkill1?.Invoke(DirectionTo(point));
            }
            else
            {
                DropAoe(point, _aoeUI);
                UsedSkill3?.Invoke(DirectionTo(point));
            }
        }
    }
}
