/*
 * Runs a placed trap, wall, bomb or gun turret. realHp starts at the base Hp plus a durability
 * bonus from SharData chosen by toolType, and hpBar is scaled to its current fraction. Enemy hits
 * go through GetDamage, which counts hits rather than damage and returns a counter-damage value; a
 * bomb (boomSize above 0) instead damages every enemy in range. When isGunState is nonzero, Update
 * aims at the nearest enemy and fires missiles, spending realHp as ammunition. Destroyed objects
 * are deactivated rather than destroyed, and OnEnable readies them for the next activation.
 */
using UnityEngine;

public class ToolMng : MonoBehaviour {
   public AudioClip effectSound;
   public int Attack =1;
	public int Hp;
   public int realHp;

   public float damageDelay;
   bool isDam = false;
   public Transform hpBar;

   public GameObject destroyEffect;
   public float boomSize =0;

   //wall and trap
   public int isGunState = 0; // 0 = x // 1 = missile
   public LayerMask enemyLayer;
   bool isHpUpdate;

   // gun
   public Animator avartar;
   public Transform rotationChild;
   public Transform missileTrans;
   public BulletMng missileObject;
   float gunTime;
   public int toolType; // 0 = trap 2 = wall 3 = missile 4 = missile2

   public AudioClip playSound;

   /// <summary>
   /// Example: toolType 3 with gunBullet 3 gives Hp + 60; types without a case add nothing.
   /// </summary>
   void ResetHP() {

      int realHps = 0;
      switch(toolType) {
         case 0:
            realHps = SharData.instance.trapDura;
            break;
         case 2:
            realHps = SharData.instance.wallDura;
            break;
         case 3:
            realHps = SharData.instance.gunBullet*20;
            break;
         case 4:
            realHps = SharData.instance.gunBullet2*10;
            break;

      }
      isHpUpdate = true;
      realHp =  Hp+ realHps;
      
   }
   public void SetHp(int hp) {
      if(isGunState != 0)
          Debug.Log(hp);
      // Setting isHpUpdate stops the next OnEnable from replacing this value through ResetHP.
      isHpUpdate = true;
      realHp = hp;
   }
   void OnEnable() {

      if(!isHpUpdate)
         ResetHP();

      isDam = false;
      // CancelInvoke drops DelayTime or DestoyObject calls still pending from an earlier
      // activation.
      CancelInvoke();
   }
   void CheckBoomSize() {
      Collider2D[] checkColl = Physics2D.OverlapCircleAll(transform.position, boomSize, enemyLayer);
      for(int i=0; i<checkColl.Length;i++) {  
         EnemyMng enemyMng = checkColl[i].GetComponent<EnemyMng>();
         if(enemyMng != null) {
            // Truncated damage Attack*(1+mineLevel*0.5): Attack 4 with mineLevel 1 deals 6. Only
            // colliders carrying EnemyMng are hit.
            enemyMng.HitAction((int)(Attack*(1+SharData.instance.mineLevel*0.5f)));
         }
      }

      ObjectInstance.instance.playerObject.SendMessage("BoomCam", transform.position, SendMessageOptions.DontRequireReceiver);
      SharData.instance.PlayEffect(effectSound,0.5f);

   }
   public int GetDamage(int dam) {
      // A gun is removed by any single hit and returns no counter-damage.
      if(isGunState != 0) {

         SharData.instance.PlayEffect(effectSound,0.5f);
         ObjectInstance.instance.playerObject.SendMessage("BoomCam", transform.position, SendMessageOptions.DontRequireReceiver);                    
         Instantiate(destroyEffect, transform.position, Quaternion.identity);
         isHpUpdate = false;
         gameObject.SetActive(false);
         return 0;
      }
      // A bomb explodes on first contact and returns 0.
      if(boomSize>0) {
         CheckBoomSize();
         Instantiate(destroyEffect, transform.position, Quaternion.identity);
         Invoke("DestoyObject",0);
         return 0;
      }
      // isDam opens a damageDelay window in which further hits are ignored; each accepted hit
      // removes one point of realHp.
      if(isDam) {
         return 0;
      }
      
      realHp--;
      if(realHp <=0) {
         Instantiate(destroyEffect, transform.position, Quaternion.identity);
         Invoke("DestoyObject",0);
      }
      isDam = true;
      Invoke("DelayTime",damageDelay);
      int trapLevel = 0;
      if(toolType == 0) {
         trapLevel = SharData.instance.trapLevel;
      }
      else if(toolType == 2) {
         trapLevel = SharData.instance.wallLevel;
      }
      // Example: Attack 2 with wallLevel 3 returns (int)(2*2.5) = 5; tool types other than 0 and 2
      // use level 0 and return Attack.
      return (int)(Attack*(1+trapLevel*0.5f));
   }

   void DelayTime() {
      isDam = false;
   }
   void DestoyObject() {
      gameObject.SetActive(false);
      // Clearing the flag makes the next activation refill HP through ResetHP.
      isHpUpdate = false;
   }
	void Update () {
      // The same bonus as ResetHP, so the bar reads full right after placement.
      int realHps = 0;
      switch(toolType) {
         case 0:
            realHps = SharData.instance.trapDura;
            break;
         case 2:
            realHps = SharData.instance.wallDura;
            break;
         case 3:
            realHps = SharData.instance.gunBullet*20;
            break;
         case 4:
            realHps = SharData.instance.gunBullet2*10;
            break;
        
      }
      float temphp = 0;
      // With Hp 0 the bar stays empty instead of dividing by zero; negative HP is clamped to an
      // empty bar.
      if(Hp != 0) 
         temphp = (float)realHp/ (Hp+realHps);
      if(temphp<0)
         temphp =0;
      if(hpBar != null) {
         hpBar.localScale = new Vector3(temphp, 1, 1);

      }

      if(isGunState == 0)
         return;

      Transform enemy = ObjectInstance.instance.GetClosedEnemy(transform.position.x);
      if(realHp <=0) {
         float playerX = ObjectInstance.instance.playerObject.transform.position.x;
         float playerDis = Mathf.Abs(playerX-transform.position.x);
         // An empty gun reports itself to the player script when the player stands within 0.05
         // units of it on x.
         if(playerDis < 0.05f) {
            ObjectInstance.instance.playerScr.SetButtonUI(isGunState, transform);
         }
      }
      if(enemy == null)
         return;

      // Facing is set by the sign of localScale.x; in the mirrored branch the direction is
      // reversed and y negated so the angle fits the flipped transform.
      if(enemy.position.x > transform.position.x){
         transform.localScale = new Vector3(1, 1, 1);   
         Vector3 relative = Vector3.Normalize(enemy.position - rotationChild.position);
         float rotation = Mathf.Atan2(relative.y, relative.x)* Mathf.Rad2Deg;
         rotationChild.rotation = Quaternion.Euler(0, 0, rotation);
      }
      else {
      
         transform.localScale = new Vector3(-1, 1, 1);

         Vector3 relative = Vector3.Normalize(rotationChild.position -enemy.position);
         float rotation = Mathf.Atan2(-relative.y, relative.x)* Mathf.Rad2Deg;
         rotationChild.rotation = Quaternion.Euler(0, 0, rotation);
      }
      float distance = Vector3.Distance(enemy.position, transform.position);
      // gunTime is the cooldown: set to damageDelay on each shot, reduced by deltaTime every frame
      // and clamped at 0. A shot also needs an enemy within 2.75 units and ammunition left.
      if(distance < 2.75 && gunTime == 0 && realHp>0) {
         gunTime = damageDelay;
         SharData.instance.PlayEffect(playSound,0.5f);
         avartar.Play("shot");
         BulletMng clone =(BulletMng)Instantiate(missileObject, missileTrans.position, Quaternion.identity);
         if(isGunState ==1) {
            // Missile damage is Attack*(1+level*0.25): Attack 4 with level 2 gives 6; state 1 uses
            // gunLevel, other states gunLevel2.
            clone.SetTarget(enemy, (int)(Attack*(1+ SharData.instance.gunLevel*0.25f)));
         } else{
            clone.SetTarget(enemy, (int)(Attack*(1+ SharData.instance.gunLevel2*0.25f)));
         }
         // Each shot spends one realHp, so the bar shows remaining ammunition.
         realHp--;

      }
      gunTime -= Time.deltaTime;
      if(gunTime <0)
         gunTime = 0;
	}
}
