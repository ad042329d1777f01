/*
 * Shows a hero outside of battle. setHeroData picks the hero's Spine skeleton from
 * listHeroDataAsset and plays its looping Idle animation on either a UI SkeletonGraphic or a world
 * SkeletonAnimation, then equips a weapon through HeroWeaponManager. UpdateAnimationWithItem
 * stores the weapon item, and UpdateWeapon later turns that item into a sprite.
 * UpdateToDefaultWeapon, or a missing item, falls back to the manager's default weapon. Empty
 * serialized references are filled from the same GameObject in Awake and again on each
 * setHeroData.
 */
using System.Collections.Generic;
using DG.Tweening;
using Solrezo.Base.Extensions;
using Solrezo.DK.Hero;
using UnityEngine;
using Spine.Unity;
using solrezo;
using solrezo.Items;
using solrezo.ResourceObject;

namespace solrezo.Character
{
    public class HeroOutGameUI : MonoBehaviour
    {
        [SerializeField] private SkeletonGraphic _skeletonGraphic;
        [SerializeField] private SkeletonAnimation _skeletonAnimation;
        [SerializeField] private HeroWeaponManager _weaponManager;
        [SerializeField] private BaseController.SkillUIController skill1, skill2, skill3;
        [SerializeField] private List<SkeletonDataAsset> listHeroDataAsset;
        /// <summary>
        /// Hero last passed to setHeroData; its charID picks the skeleton asset.
        /// </summary>
        private CharacterModel curHero;
        /// <summary>
        /// Weapon item kept by UpdateAnimationWithItem and read by UpdateWeapon; null means the
        /// default weapon is equipped.
        /// </summary>
        private ItemModel _weaponItem;
        private bool _needUpdateWeapon = true;
        /// <summary>
        /// Set in Start; until then the SkeletonAnimation path of setHeroData delays the weapon
        /// update.
        /// </summary>
        private bool _isInited;

        private void Awake()
        {
            UpdateReferences();
        }

        private void Start()
        {
            _isInited = true;
        }

        public void setHeroData(CharacterModel _hero)
        {
            curHero = _hero;
            UpdateReferences();
            if (_skeletonGraphic != null)
            {
                _skeletonGraphic.skeletonDataAsset.Clear();
                // charID counts from 1, so hero 3 takes listHeroDataAsset[2]; the list needs at
                // least charID entries.
                _skeletonGraphic.skeletonDataAsset = listHeroDataAsset[curHero.charID - 1];

                // Rebuilds the skeleton from the new asset so that AnimationState exists before
                // Idle is set.
                _skeletonGraphic.Initialize(true);
                // Any exception from starting Idle is swallowed, so the weapon update below still
                // runs.
                try
                {
                    _skeletonGraphic.AnimationState.SetAnimation(0, "Idle", true);
                }
                catch
                {
                }
                UpdateWeapon();
            }
            else if (_skeletonAnimation != null)
            {
                _skeletonAnimation.transform.localScale= new Vector3(240,240,1);
                _skeletonAnimation.skeletonDataAsset.Clear();
                _skeletonAnimation.skeletonDataAsset = listHeroDataAsset[curHero.charID - 1];
                _skeletonAnimation.Initialize(true);
                try
                {
                    _skeletonAnimation.AnimationState.SetAnimation(0, "Idle", true);
                }
                catch{
                    
                }

                // Before Start has run, UpdateWeapon is deferred by 0.5 seconds instead of being
                // called now.
                if (_isInited)
                {
                    UpdateWeapon();
                }
                else
                {
                    UpdateReferences();
                    Invoke(nameof(UpdateWeapon), 0.5f);
                }
            }
        }

        //ham duoc dung khi update vu khi
        public void UpdateAnimationWithItem(ItemModel item, bool forceUpdateUI = false)
        {
            // The first item is always taken; later items replace it only when their itemID
            // differs, and _needUpdateWeapon records whether it changed.
            if (_weaponItem == null)
            {
                _weaponItem = item;
                _needUpdateWeapon = true;
            }
            else
            {
                if (_weaponItem.itemID.Equals(item.itemID))
                {
                    _needUpdateWeapon = false;
                }
                else
                {
                    _weaponItem = item;
                    _needUpdateWeapon = true;
                }
            }

            // Without forceUpdateUI the item is only stored, and it is equipped at the next
            // UpdateWeapon, such as the one from setHeroData.
            if (forceUpdateUI)
            {
                UpdateWeapon();
            }
        }

        public void UpdateToDefaultWeapon()
        {
            if (_weaponManager != null)
                _weaponManager.EquipDefault();
        }

        /// <summary>
        /// Each reference is looked up with GetComponent only when its serialized field is empty,
        /// so assignments made in the Inspector are kept.
        /// </summary>
        private void UpdateReferences()
        {
            if (!_skeletonAnimation)
            {
                _skeletonAnimation = GetComponent<SkeletonAnimation>();
            }

            if (!_skeletonGraphic)
            {
                _skeletonGraphic = GetComponent<SkeletonGraphic>();
            }

            if (!_weaponManager)
            {
                _weaponManager = GetComponent<HeroWeaponManager>();
            }
        }

        private void UpdateWeapon()
        {
            if (_weaponItem == null)
            {//truong hop khong thay item thi lay item default
                if (_weaponManager != null)
                    _weaponManager.EquipDefault();
                return;
            }

            // The item's sprite path is cleaned by RemoveRedundantResourceLink and loaded from
            // Resources, and the sprite is always equipped as a Sword.
            Sprite itemSprite = Resources.Load<Sprite>(_weaponItem.spritePath.RemoveRedundantResourceLink());
            EquipAsset equipAsset = new EquipAsset(EquipType.Sword, itemSprite);
            if (_weaponManager != null)
                _weaponManager.Equip(equipAsset);
        }
    }
}
