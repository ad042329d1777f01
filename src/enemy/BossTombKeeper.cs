/*
 * Drives a boss enemy that walks with camera-shake footsteps and repeatedly stops to attack, then
 * casts one of three skills in turn. When it becomes visible, two looping coroutines start. One
 * shakes the camera and plays a footstep sound twice per walk cycle while moving. The other waits,
 * plays the attack animation, then launches the skill coroutine, which starts the chosen skill's
 * effect coroutine alongside its animation and advances curskill 1, 2, 3, then back to 1. Castle
 * contact and SetEnemy stop the attack and skill coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solrezo.model;

namespace solrezo.enemy
{
    public class BossTombKeeper : Enemy
{
    private Transform[] bossPos;
    /// <summary>
    /// Also keeps the attack loop alive: AttachNormal repeats only while this is above zero, and
    /// BossUsedSkill waits this many seconds after each attack before casting.
    /// </summary>
    public float counterTimeSkill = 5;//thoi gian dung lai de su dung chieu tiep theo
    public float timeDelay2Attack = 10;//thoi gian delay gua 2 lan attack
    /// <summary>
    /// BossUsedSkill advances this after each cast and wraps 3 back to 1.
    /// </summary>
    private int curskill = 1;
    [SerializeField] private Transform bulletPos ;//bullet Attack 
    [SerializeField] private GameObject bulletPrefab;//bullet prefabs
    [SerializeField] private GameObject curBigStone;//look back stone
    /// <summary>
    /// Skill 2 stone path: it appears at index 0, moves to 1, then to 2, then back to 1, where its
    /// bullet spawns.
    /// </summary>
    [SerializeField] private Transform[] listPosAtackNomalPos ;

    /// <summary>
    /// Handles are kept so each coroutine can be stopped before a new one starts, leaving one
    /// running instance of each.
    /// </summary>
    IEnumerator _attackNormal;
    IEnumerator _useSkillEnumerator;
    IEnumerator _moveShake;
    // animation skill cast
    [Header("Action settings")] [SerializeField]
    private Spine.Unity.AnimationReferenceAsset skill1;

    [SerializeField] private Spine.Unity.AnimationReferenceAsset skill2;

    [SerializeField] private Spine.Unity.AnimationReferenceAsset skill3;
    /// <summary>
    /// Fetched in SetEnemy, so the skills can spawn bullets only after SetEnemy has run.
    /// </summary>
    private PathologicalGames.SpawnPool _spawnPoolBullet;
    public override void OnBecameVisible()
    {
        base.OnBecameVisible();
        // Restarting instead of adding keeps a single attack loop each time the boss comes back on
        // screen.
        if (this._attackNormal != null)
            StopCoroutine(this._attackNormal);
        this._attackNormal = this.AttachNormal();
        StartCoroutine(this._attackNormal);

        if (this._moveShake != null)
            StopCoroutine(this._moveShake);
        // Half the move animation length at the current speed, e.g. a 2 s walk at timeScale 1
        // gives a shake every 1 s. timeScale is read once here, so later speed changes do not
        // affect the shake rate.
        this._moveShake = MoveShake(move.Animation.Duration / (skeletonAnimation.timeScale * 2));
        StartCoroutine(this._moveShake);
    }
    public override void EnemyMove()
    {
        this.enemyStatus = EnemyStatus.Moving;
        if (this._moveObj != null)
        {
            this._moveObj.isMove = true;
            this._moveObj.enabled = true;
        }
        if (this.skeletonAnimation != null && this.move != null)
        {
            this.skeletonAnimation.AnimationState.AddAnimation(0, this.move.name, true, 0);
            if (_curEnemy != null)
            {
                float speedData = _curEnemy.speed;
                // Only speeds the animation up, e.g. speed 3 with defaultSpeed 2 gives timeScale
                // 1.5; slower enemies keep normal speed.
                if (speedData > this.defaultSpeed)
                {
                    skeletonAnimation.timeScale = speedData / this.defaultSpeed;
                }
            }
            if (this.footDust != null)
            {
                this.footDust.gameObject.SetActive(true);
                var burst = this.footDust.emission.GetBurst(0);
                // Dust bursts at the same half-cycle as the shake, e.g. a 1.5 s walk at timeScale
                // 1.5 bursts every 0.5 s.
                burst.repeatInterval = move.Animation.duration / (2f * skeletonAnimation.timeScale);
                this.footDust.emission.SetBurst(0, burst);
            }
        }
    }
    public override void SetEnemy(EnemyModel _enemyWaveModel)
    {
        this._spawnPoolBullet = PathologicalGames.PoolManager.Pools["Bullet"];
        this.stunObj.SetActive(false);
        base.SetEnemy(_enemyWaveModel);
        // Only stops the coroutines; the attack loop restarts in OnBecameVisible, and the shake
        // loop is left running.
        if (this._attackNormal != null)
            StopCoroutine(this._attackNormal);
        this.enemyStatus = EnemyStatus.Moving;
        if (this._useSkillEnumerator != null)
            StopCoroutine(this._useSkillEnumerator);
    }
    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        // Reaching the castle ends attacks and skills, but footstep shakes keep running.
        if (other.CompareTag("Castle"))
        {
            if (this._attackNormal != null)
                StopCoroutine(this._attackNormal);
            if (this._useSkillEnumerator != null)
                StopCoroutine(this._useSkillEnumerator);
        }
    }

    IEnumerator MoveShake(float delayTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(delayTime);
            // Checking both flags keeps a boss halted for an attack or skill from shaking the
            // camera.
            if (this._moveObj.isMove)
            {
                if (this._moveObj.moveSpeed > 0f)
                {
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake(Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0]);
                    SoundManager.GetInstance().PlaySound("golem_foot_step");
                }
            }
        }
    }
    IEnumerator AttachNormal()
    {
        while (this.counterTimeSkill > 0)
        {
            yield return new WaitForSeconds(this.timeDelay2Attack);
            // The boss halts before the death check, so it also stays still when the loop ends
            // here.
            this._moveObj.SetMoveSpeed(0,0);
            if (this.blood <= 0)
                yield break;
            // When stunned or not in play, this cycle is skipped and the loop waits another full
            // delay.
            if (!isStun && _gamePlayController.gameStatus == BaseController.GameStatus.Play)
            {
                if (this.skeletonAnimation != null)
                {
                    this.skeletonAnimation.loop = false;
                    if(attack != null)
                    {
                        this.skeletonAnimation.AnimationName = this.attack.Animation.name;
                    }
                }
                this.skeletonAnimation.timeScale = 1f;
                // The boss stands 1 s plus the animation plus 0.1 s, e.g. a 1.5 s attack keeps it
                // still for 2.6 s.
                yield return new WaitForSeconds(1);
                yield return new WaitForSeconds(this.attack.Animation.duration + 0.1f);
                if (this.skeletonAnimation == null)
                    continue;
                this.skeletonAnimation.loop = true;
                if (this.idle != null)
                    this.skeletonAnimation.AnimationName = idle.Animation.name;
                // Walking resumes before the skill is scheduled, so the boss walks
                // counterTimeSkill seconds between attack and skill. With the defaults (10 and 5),
                // the skill comes 5 s after the attack ends and the next attack 10 s after it
                // ends.
                this._moveObj.SetMoveSpeed(_curEnemy.speed, 0);
                this.enemyStatus = EnemyStatus.Moving;
                if (this._useSkillEnumerator != null)
                    StopCoroutine(this._useSkillEnumerator);
                this._useSkillEnumerator = this.BossUsedSkill();
                StartCoroutine(this._useSkillEnumerator);
            }
        }
        yield return true;
    }

    IEnumerator BossUsedSkill()
    {
         // Runs once per attack and returns the boss to walking after the cast.
         yield return new WaitForSeconds(this.counterTimeSkill);
        this._moveObj.SetMoveSpeed(0, 0);
        if (blood <= 0)
            yield break;
        Spine.Unity.AnimationReferenceAsset curSkillAnimation = null;
        if (curskill == 1)
        {
            curSkillAnimation = skill1;
            // Each effect coroutine runs in parallel with the animation set below and is timed by
            // its own waits.
            StartCoroutine(BossUsedSkill1());
        }
        else if (curskill == 2)
        {
            curSkillAnimation = skill2;
           StartCoroutine(BossUsedSkill2());
        }
        else if (curskill == 3)
        {
            curSkillAnimation = skill3;
            StartCoroutine(BossUsedSkill3());
        }
        if (skeletonAnimation != null)
        {
            skeletonAnimation.loop = false;
            if(curSkillAnimation != null)
            {
                skeletonAnimation.AnimationName = curSkillAnimation.Animation.name;
            }
        }
        curskill++;
        if (curskill > 3)
        {
            curskill = 1;
        }
        // Waits out the skill animation before restoring the walk animation and speed.
        yield return new WaitForSeconds(curSkillAnimation.Animation.duration + 0.1f);
        skeletonAnimation.loop = true;
        if (this.move != null)
        {
            skeletonAnimation.AnimationName = move.Animation.name;
        }
        this._moveObj.SetMoveSpeed(_curEnemy.speed, 0);
        enemyStatus = EnemyStatus.Moving;
    }
    IEnumerator BossUsedSkill1()
    {
        //animation size to ground 
        yield return new WaitForSeconds(skill1.Animation.duration);//animation to size in ground
        var bullet = this._spawnPoolBullet.Spawn(this.bulletPrefab, this.bulletPos.position, Quaternion.identity).gameObject;
        bullet.GetComponent<solrezo.bullet.ThornBullet>().SetDirection(new Vector2(0, -1));
        bullet.GetComponent<solrezo.bullet.ThornBullet>().damage = _curEnemy.damage * 2;
    }
    IEnumerator BossUsedSkill2()
    {
        // Stun and game state are checked once at the start; if they fail, no stone is thrown even
        // though the skill animation still plays.
        if (!isStun && _gamePlayController.gameStatus == BaseController.GameStatus.Play)
        {
            yield return new WaitForSeconds(1f);
            curBigStone.transform.localPosition = this.listPosAtackNomalPos[0].localPosition;
            this.curBigStone.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // Three chained tweens: 0.6 s to point 1, 0.4 s to point 2, then a 0.05 s delay and
            // 0.34 s back to point 1, about 1.39 s after the 1.5 s of waits.
            LeanTween.moveLocal(this.curBigStone, this.listPosAtackNomalPos[1].localPosition, 0.6f).setOnComplete(() => { LeanTween.moveLocal(this.curBigStone, this.listPosAtackNomalPos[2].localPosition, 0.4f).setOnComplete(() => { LeanTween.moveLocal(this.curBigStone, this.listPosAtackNomalPos[1].localPosition, 0.34f).setDelay(0.05f).setOnComplete(() => {
                this.curBigStone.SetActive(false);
                // The bullet spawns where the stone stops, with normal damage and a stun value of
                // 2.
                var bullet = this._spawnPoolBullet.Spawn(this.bulletPrefab, this.curBigStone.transform.position, Quaternion.identity).gameObject;
                bullet.GetComponent<solrezo.bullet.ThornBullet>().SetDirection(new Vector2(0, -1));
                bullet.GetComponent<solrezo.bullet.ThornBullet>().damage = _curEnemy.damage ;
                bullet.GetComponent<solrezo.bullet.ThornBullet>().stun = 2 ;
            });
            }); });
            // This waits on the attack animation's length, not skill 2's, so whichever of this and
            // BossUsedSkill finishes last decides whether idle or walk animation remains.
            yield return new WaitForSeconds(this.attack.Animation.duration + 0.1f);
            if (skeletonAnimation == null)
                yield break;
            this.skeletonAnimation.loop = true;
            if (this.idle != null)
                this.skeletonAnimation.AnimationName = idle.Animation.name;
            this._moveObj.SetMoveSpeed(_curEnemy.speed, 0);
        }
    }
    IEnumerator BossUsedSkill3()
    {
        yield return new WaitForSeconds(skill3.Animation.duration);
        // The shield is set after the skill 3 animation and cleared 10 s later.
        shield = 0.5f;
        yield return new WaitForSeconds(10);
        shield = 0;
    }
}
}
