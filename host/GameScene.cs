/*
 * Builds the game scene in code: a camera with three strips of scenery, the player, the map, the
 * prefabs that ObjectInstance spawns, the on-screen labels and bars, the action button and the
 * build and upgrade tabs. Game runs top to bottom, and later steps read what earlier ones made.
 * Player needs the camera, the map and the action button are handed to the player script, and
 * Results takes the gems label made for the player. Many helpers build one object tree and pass it
 * through Prefab. The price tables are flat type-and-amount lists that Price turns into the
 * Vector2 pairs the shop boxes hold.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Item names for the cost icons, in the same order as the Drop types set in Game: 0 meat,
        /// 1 iron, 2 wood, 3 coal, 4 lcoal. CostSlots makes one icon sprite per entry.
        /// </summary>
        static readonly string[] CostIcons = { "meat", "iron", "wood", "coal", "lcoal" };

        public static void Game()
        {
            // The camera comes first, because Player takes it and both CameraLook and MapEditor
            // hold it.
            GameObject camera = Go("MainCamera");
            var cam = camera.AddComponent<Camera>();
            var look = camera.AddComponent<CameraLook>();
            look.cam = cam;
            look.myTrans = camera.transform;
            look.bgm = Sound("game bgm");
            // The three arrays are filled in step by the loop below, with one mountain, one cloud
            // layer and one star layer per slot.
            look.backImages = new Transform[3];
            look.dayClouds = new ChildLerpColor[3];
            look.nightStars = new ChildLerpColor[3];
            for (int i = 0; i < 3; i++)
            {
                // Each slot sits at x = i * 3 - 3 under the camera, so i = 0, 1 and 2 give -3, 0
                // and 3. This is a strip centred on the camera that moves with it as its children.
                look.backImages[i] = Go("Back" + i, camera.transform, i * 3 - 3).transform;
                Art(look.backImages[i].gameObject, "mountain");
                look.dayClouds[i] = Sky("Cloud" + i, camera.transform, i * 3 - 3, "cloud");
                look.nightStars[i] = Sky("Stars" + i, camera.transform, i * 3 - 3, "stars");
            }

            // This one canvas parents every label, bar and button made below.
            Transform canvas = Go("Canvas").transform;
            GameObject player = Player(camera);
            var playerScr = player.GetComponent<PlayerScript>();
            look.player = player.transform;

            var map = Go("Map").AddComponent<MapEditor>();
            // The land tile is built once, registered through Prefab and handed to the map as its
            // template.
            map.objLand = Prefab(Go("Land"));
            Art(map.objLand, "ground");
            map.mapCount = 105;
            map.camera = cam;
            map.dayColor = new Color(0.5f, 0.8f, 1);
            map.nightColor = new Color(0.05f, 0.05f, 0.2f);
            // The camera background starts at the map's day colour, so the scene opens in day.
            cam.backgroundColor = map.dayColor;
            map.MessageText = Label("Message", canvas);
            // The message label exists from the start but stays hidden until a script turns it on.
            map.MessageText.gameObject.SetActive(false);
            map.adGem = Go("AdGem").AddComponent<AdGemMove>();
            // This zone name is the same one given to ResultMng in Results.
            map.adGem.zoneId = "rewardedVideo";
            // The player and the map are made separately, so the link between them is set here,
            // after both exist.
            playerScr.mapEditor = map;

            var objects = Go("ObjectInstance").AddComponent<ObjectInstance>();
            objects.playerObject = player;
            objects.playerScr = playerScr;
            // Rock and Tree get types 0 and 1, which equal their indexes in this array.
            objects.objectPrefabs = new[] { WorkObject("Rock", 0), WorkObject("Tree", 1) };
            // Each drop's type equals its index in this array, from 0 Meat to 4 LCoal.
            objects.itemPrefabs = new[] { Drop("Meat", 0), Drop("Iron", 1), Drop("Wood", 2), Drop("Coal", 3), Drop("LCoal", 4) };
            // The build prefabs in array order are: Trap (toolType 0, 5 hp, 3 attack, 0.5 delay),
            // Mine, Wall (toolType 2, 20 hp, 1 attack, 1 delay), Turret (gun state 1, toolType 3,
            // 40 hp, 3 attack), SplashTurret (gun state 2, toolType 4, 20 hp, 5 attack, splash
            // shells) and CampFire, which has no ToolMng.
            objects.buildPrefabs = new[] { Tool("Trap", 0, 5, 3, 0.5f), Mine(), Tool("Wall", 2, 20, 1, 1),
                Turret("Turret", 1, 3, 40, 3, false), Turret("SplashTurret", 2, 4, 20, 5, true), CampFire() };
            // The treasure box is built inline from a TrasureBox script and art, then registered
            // as a prefab.
            GameObject box = Go("TreasureBox");
            box.AddComponent<TrasureBox>();
            Art(box, "treasure box");
            objects.trasureBoxPrefab = Prefab(box);
            // A Wolf has 30 hp, runs at 0.5 and drops meat. A Ghost has 20 hp, runs at 0.7, sits
            // on GhostLayer and has isNoMeat set.
            objects.enemyPrefabs = new[] { Enemy("Wolf", EnemyLayer, false, 30, 0.5f), Enemy("Ghost", GhostLayer, true, 20, 0.7f) };

            var inventory = Go("Inventory", canvas).AddComponent<Inventroy>();
            inventory.texts = new[] { Label("Meat", canvas), Label("Wood", canvas), Label("Iron", canvas), Label("LCoal", canvas), Label("Coal", canvas) };
            // The gems label must stay above the Results call, which reads it from playerScr and
            // shares it with ResultMng.
            playerScr.bejewerdText = Label("Gems", canvas);

            // Both clocks use TimeUpdate. Only the hours clock sets isTime; the day counter keeps
            // the field's default.
            var hours = Go("Hours", canvas).AddComponent<TimeUpdate>();
            hours.isTime = true;
            hours.text = hours.gameObject.AddComponent<Text>();
            var days = Go("Day", canvas).AddComponent<TimeUpdate>();
            days.text = days.gameObject.AddComponent<Text>();

            var hp = Go("HpBar", canvas).AddComponent<HpBarMng>();
            hp.hpBarImg = Picture("HpFill", canvas);
            hp.hpText = Label("Hp", canvas);
            hp.playerObject = player;
            // The player's death effect lasts one second and uses smoke art.
            hp.particel = Effect("PlayerDeath", 1, "smoke");
            // Results builds the hidden result panel, and its root is kept on the hp bar manager.
            hp.resultObject = Results(canvas, playerScr.bejewerdText);

            // The action button's click goes to ButtonUI.ButtonClick. The button starts hidden,
            // and the player script keeps the ButtonUI.
            var action = Make.Button("ActionButton", canvas);
            var buttonUI = action.gameObject.AddComponent<ButtonUI>();
            action.onClick.AddListener(buttonUI.ButtonClick);
            buttonUI.player = playerScr;
            buttonUI.clickSound = Sound("click");
            buttonUI.mainText = Label("ActionText", action.transform);
            buttonUI.Icon = Picture("ActionIcon", action.transform);
            // These are three item sprites, item0 to item2; three cost slots under the button
            // follow.
            buttonUI.itemSprite = Sprites("item", 3);
            CostSlots(action.transform, "Action", out buttonUI.images, out buttonUI.texts, out buttonUI.imageIcons);
            action.gameObject.SetActive(false);
            playerScr.buttonUI = buttonUI;

            // The build and upgrade tabs come last and hang off the same canvas.
            Tabs(canvas);
        }

        /// <summary>
        /// Makes a sky layer at (x, 1) under the parent. The sprite goes on a child named name +
        /// Sprite, while ChildLerpColor sits on the parent and is given the parent's transform.
        /// </summary>
        static ChildLerpColor Sky(string name, Transform parent, float x, string art)
        {
            GameObject g = Go(name, parent, x, 1);
            Art(Go(name + "Sprite", g.transform), art);
            var lerp = g.AddComponent<ChildLerpColor>();
            lerp.myTrans = g.transform;
            return lerp;
        }

        /// <summary>
        /// Builds the player root: a small circle on PlayerLayer, a Rigidbody2D and a looping
        /// footstep AudioSource. It then adds the sounds, sprites, animator and effect prefabs that
        /// PlayerScript holds, and returns the root.
        /// </summary>
        static GameObject Player(GameObject camera)
        {
            GameObject player = Go("Player");
            Collider<CircleCollider2D>(player, PlayerLayer).radius = 0.05f;
            var p = player.AddComponent<PlayerScript>();
            p.myTrans = player.transform;
            p.rb2b = player.AddComponent<Rigidbody2D>();
            p.footSound = player.AddComponent<AudioSource>();
            p.footSound.loop = true;
            p.camObject = camera;
            // Layer masks are bit sets over the Make layer numbers. 1 << 8 gives 256 for objects;
            // enemies take 1 << 9 | 1 << 12 = 512 + 4096 = 4608, so wolves and ghosts both match;
            // 1 << 10 gives 1024 for items. Shift binds tighter than |, so no brackets are needed.
            p.objectLayer = 1 << ObjectLayer;
            p.enemyLayer = 1 << EnemyLayer | 1 << GhostLayer;
            p.meatLayer = 1 << ItemLayer;
            // Index 0 is the pickaxe and 1 the axe, the order of the Rock 0 and Tree 1 object
            // types.
            p.effectSound = new[] { Sound("pickaxe"), Sound("axe") };
            p.swingSound = Sound("swing");
            p.hitSound = Sound("hurt");
            p.getSound = Sound("pick up");
            p.axeSprites = Sprites("axe", 3);
            p.pickAxeSprites = Sprites("pickaxe", 3);
            p.swordSprites = Sprites("sword", 3);
            // There are nine heads and nine bodies, head0 to head8, as many as the characters in
            // the select scene.
            p.characterHeads = Sprites("head", 9);
            p.characterBodys = Sprites("body", 9);

            GameObject avatar = Go("Avatar", player.transform);
            // States 0 to 2 are idle, walk and work, and the two attack clips are stored by name.
            // The work clip fires GetEvent(0) at 0.3. Each attack clip fires GetEvent(10) at 0.05
            // and GetEvent(1) at 0.2.
            p.playerAvatar = avatar.AddComponent<Animator>();
            p.playerAvatar.states[0] = Clip("idle", 1, true);
            p.playerAvatar.states[1] = Clip("walk", 0.5f, true);
            p.playerAvatar.states[2] = Clip("work", 0.5f, true, (0.3f, "GetEvent", 0));
            p.playerAvatar.clips["attack"] = Clip("attack", 0.4f, true, (0.05f, "GetEvent", 10), (0.2f, "GetEvent", 1));
            p.playerAvatar.clips["attack1"] = Clip("attack1", 0.4f, true, (0.05f, "GetEvent", 10), (0.2f, "GetEvent", 1));
            avatar.AddComponent<EventUp>().upObject = player;
            // The head sits 0.1 above the body and the hand 0.05 to the side; the hand starts with
            // sword0.
            p.headRenderer = Art(Go("Head", avatar.transform, 0, 0.1f), "head");
            p.bodyRenderer = Art(Go("Body", avatar.transform), "body");
            p.handRenderer = Art(Go("Hand", avatar.transform, 0.05f), "sword0");

            p.itemEffects = new[] { Moving("GetIron"), Moving("GetWood"), Moving("GetCoal"), Moving("GetMeat"), Moving("GetLCoal") };
            p.getEffects = new[] { Chips("RockChips"), Chips("WoodChips"), Chips("CoalChips") };
            // Index 0 is the heal number and index 1 the damage number.
            p.numObjects = new[] { Number("HealNumber"), Number("DamageNumber") };
            return player;
        }

        /// <summary>A tree or a rock, worked five times.</summary>
        static GameObject WorkObject(string name, int type)
        {
            GameObject g = Go(name);
            Collider<CircleCollider2D>(g, ObjectLayer).radius = 0.1f;
            var mng = g.AddComponent<ObjectMng>();
            mng.type = type;
            mng.value = 5;
            // The art name is the lower-cased object name, rock or tree.
            Art(g, name.ToLowerInvariant());
            return Prefab(g);
        }

        static GameObject Drop(string name, int type)
        {
            // Builds a pickup: a GroundItem of the given type with a 0.05 circle on ItemLayer, the
            // layer that the player's 1024 item mask covers, plus art named after the item.
            GameObject g = Go(name + "Drop");
            var item = g.AddComponent<GroundItem>();
            item.type = type;
            item.coll = Collider<CircleCollider2D>(g, ItemLayer);
            ((CircleCollider2D)item.coll).radius = 0.05f;
            Art(g, name.ToLowerInvariant());
            return Prefab(g);
        }

        /// <summary>
        /// Base for timed effects: art plus a UI_Destroy whose DelayTime is life. Moving, Chips and
        /// HitEffect build on it and add their own motion.
        /// </summary>
        static GameObject Effect(string name, float life, string art)
        {
            GameObject g = Go(name);
            Art(g, art);
            g.AddComponent<UI_Destroy>().DelayTime = life;
            return Prefab(g);
        }

        /// <summary>The pick-up effect: rises from the player and goes.</summary>
        static GameObject Moving(string name)
        {
            // The move time of 0.5 matches the 0.5 DelayTime given to Effect.
            GameObject g = Effect(name, 0.5f, name.ToLowerInvariant());
            var move = g.AddComponent<UI_Move>();
            move.MoveType = 2;
            move.IsEffect = true;
            move.TargetPosition = new Vector3(0, 0.3f, 0);
            move.MoveTime = 0.5f;
            return g;
        }

        /// <summary>Chips flying off a struck tree or rock, turning as they go.</summary>
        static GameObject Chips(string name)
        {
            GameObject g = Effect(name, 0.4f, name.ToLowerInvariant());
            var turn = g.AddComponent<UI_Rotate>();
            // A 180 degree turn over 0.4, the same span as the effect's DelayTime.
            turn.TargetRotation = new Vector3(0, 0, 180);
            turn.RotateTime = 0.4f;
            return g;
        }

        static UI_Number Number(string name)
        {
            // Ten digit sprites, digit0 to digit9, spaced 0.05 apart. The generic Prefab registers
            // the object and hands back the UI_Number.
            var n = Go(name).AddComponent<UI_Number>();
            n.sprites = Sprites("digit", 10);
            n.DigitSpace = 0.05f;
            n.colorDestroyTime = 1;
            return Prefab(n);
        }

        /// <summary>A hit flash played frame by frame.</summary>
        static GameObject HitEffect()
        {
            GameObject g = Effect("HitEffect", 0.3f, "hit0");
            var anim = g.AddComponent<UI_Animation>();
            // The animation draws on the SpriteRenderer that Effect added. Three frames at 0.05
            // each take 0.15, half of the 0.3 DelayTime.
            anim.spriteRenderer = g.GetComponent<SpriteRenderer>();
            anim.AnimationType = 2;
            anim.TextureCount = 3;
            anim.textures = Sprites("hit", 3);
            anim.Delay = 0.05f;
            return g;
        }

        /// <summary>Smoke that fades out, with a particle child, removed after a second.</summary>
        static GameObject DieParticle()
        {
            GameObject g = Go("DieSmoke");
            var fade = g.AddComponent<UI_SpriteColor>();
            fade.sprite = Art(g, "smoke");
            // The fade reaches alpha 0 after 0.8, which is 0.2 before the delayTime of 1.
            fade.TargetColor = new Color(1, 1, 1, 0);
            fade.ColorTime = 0.8f;
            GameObject sparks = Go("Sparks", g.transform);
            sparks.AddComponent<ParticleSystem>();
            sparks.AddComponent<Renderer>();
            g.AddComponent<DelayDestory>().delayTime = 1;
            return Prefab(g);
        }

        /// <summary>
        /// Builds an enemy prefab on the given layer, with a 0.1 circle and a Rigidbody2D. The 4608
        /// mask that the player, tools and bullets use covers both EnemyLayer and GhostLayer.
        /// </summary>
        static GameObject Enemy(string name, int layer, bool noMeat, float maxHp, float speed)
        {
            GameObject g = Go(name);
            Collider<CircleCollider2D>(g, layer).radius = 0.1f;
            g.AddComponent<Rigidbody2D>();
            var e = g.AddComponent<EnemyMng>();
            e.playerAvatar = g.AddComponent<Animator>();
            // State 0 runs. State 1 bites and fires AttackAction(0) halfway through its one-second
            // clip.
            e.playerAvatar.states[0] = Clip("run", 0.6f, true);
            e.playerAvatar.states[1] = Clip("bite", 1, true, (0.5f, "AttackAction", 0));
            // The Body child holds the only renderer in childSpriteRenderer, and the hp bar child
            // sits 0.2 above the root.
            e.bodyTrans = Go("Body", g.transform).transform;
            e.childSpriteRenderer = new[] { Art(e.bodyTrans.gameObject, name.ToLowerInvariant()) };
            e.hpBar = Go("EnemyHp", g.transform, 0, 0.2f).transform;
            Art(e.hpBar.gameObject, "hp bar");
            // Each enemy prefab gets its own hit, death and damage-number prefabs.
            e.hitEffect = HitEffect();
            e.dieParticle = DieParticle();
            e.numObj = Number("EnemyDamage");
            // Tools sit on ToolLayer 11, so this mask is 1 << 11 = 2048.
            e.toolLayer = 1 << ToolLayer;
            e.grung = Sound("growl");
            e.hitSound = Sound("hit");
            e.isNoMeat = noMeat;
            e.maxHp = maxHp;
            e.runSpeed = speed;
            // Both enemies deal an attack of 5.
            e.attack = 5;
            return Prefab(g);
        }

        /// <summary>
        /// Shared body of Trap, Wall, Mine and the turrets: a 0.2 by 0.2 box on ToolLayer, and a
        /// ToolMng with type, hp, attack, delay, the 4608 enemy mask, a crash sound and effect,
        /// plus an hp bar child 0.2 above. It does not call Prefab, so Mine and Turret can still
        /// change the tool before registering it, while Tool registers it at once.
        /// </summary>
        static ToolMng ToolBase(string name, int toolType, int hp, int attack, float delay)
        {
            GameObject g = Go(name);
            Collider<BoxCollider2D>(g, ToolLayer).size = new Vector2(0.2f, 0.2f);
            Art(g, name.ToLowerInvariant());
            var t = g.AddComponent<ToolMng>();
            t.toolType = toolType;
            t.Hp = hp;
            t.Attack = attack;
            t.damageDelay = delay;
            t.enemyLayer = 1 << EnemyLayer | 1 << GhostLayer;
            t.effectSound = Sound("crash");
            // Crash is the default destroy effect, and Mine replaces it.
            t.destroyEffect = Effect("Crash", 0.5f, "debris");
            t.hpBar = Go(name + "Hp", g.transform, 0, 0.2f).transform;
            return t;
        }

        static GameObject Tool(string name, int toolType, int hp, int attack, float delay) =>
            Prefab(ToolBase(name, toolType, hp, attack, delay).gameObject);

        /// <summary>A mine: blows up on the first touch, with a flash of light.</summary>
        static GameObject Mine()
        {
            // The mine has one hp, no damage delay, an attack of 15 and a boomSize of 0.5.
            ToolMng t = ToolBase("Mine", 1, 1, 15, 0);
            t.boomSize = 0.5f;
            GameObject blast = Go("Blast");
            Art(blast, "explosion");
            var flash = blast.AddComponent<DelayLight>();
            // The blast carries its own Light, handed to DelayLight with a 0.2 delay. It is
            // registered as a separate prefab that takes the place of the Crash effect.
            flash.pointLight = blast.AddComponent<Light>();
            flash.delay = 0.2f;
            blast.AddComponent<UI_Destroy>().DelayTime = 0.5f;
            t.destroyEffect = Prefab(blast);
            return Prefab(t.gameObject);
        }

        static GameObject Turret(string name, int gunState, int toolType, int hp, int attack, bool splash)
        {
            // Every turret gets a damage delay of 1.
            ToolMng t = ToolBase(name, toolType, hp, attack, 1);
            t.isGunState = gunState;
            t.playSound = Sound("shot");
            t.avartar = t.gameObject.AddComponent<Animator>();
            // The shot clip is stored by name and does not loop.
            t.avartar.clips["shot"] = Clip("shot", 0.2f, false);
            t.rotationChild = Go(name + "Barrel", t.transform, 0, 0.1f).transform;
            Art(t.rotationChild.gameObject, "barrel");
            // The muzzle is a child of the barrel at (0.1, 0.1), so it turns with the barrel that
            // rotationChild points at.
            t.missileTrans = Go(name + "Muzzle", t.rotationChild, 0.1f, 0.1f).transform;
            // splash picks the Shell name and sets isAround; otherwise the object is a Bullet.
            // Both kinds use bullet art and the 4608 enemy mask.
            GameObject shell = Go(splash ? "Shell" : "Bullet");
            Art(shell, "bullet");
            var bullet = shell.AddComponent<BulletMng>();
            bullet.isAround = splash;
            bullet.layer = 1 << EnemyLayer | 1 << GhostLayer;
            bullet.destroySound = Sound("boom");
            bullet.destroyParticle = Effect("BulletHit", 0.3f, "spark");
            t.missileObject = Prefab(bullet);
            return Prefab(t.gameObject);
        }

        /// <summary>A camp fire: a glow that pulses, a flame that faces the camera and a light for the night.</summary>
        static GameObject CampFire()
        {
            GameObject g = Go("CampFire");
            Art(g, "logs");
            var fire = g.AddComponent<CampFire>();
            fire.myTrans = g.transform;
            // playerLayer is 1 << 13 = 8192 and ghostLayer is 1 << 12 = 4096, so the player and
            // ghosts get separate masks.
            fire.playerLayer = 1 << PlayerLayer;
            fire.ghostLayer = 1 << GhostLayer;
            // pointLight holds the child object 0.1 above the logs, with a Light added to it.
            fire.pointLight = Go("FireLight", g.transform, 0, 0.1f);
            fire.pointLight.AddComponent<Light>();
            GameObject glow = Go("Glow", g.transform);
            Art(glow, "glow");
            var pulse = glow.AddComponent<UI_Color>();
            pulse.ColorType = 3;
            pulse.TargetColor = new Color(1, 0.6f, 0.2f);
            GameObject flame = Go("Flame", g.transform, 0, 0.05f);
            Art(flame, "flame");
            flame.AddComponent<UI_Billboard>();
            return Prefab(g);
        }

        /// <summary>Three icon and price slots under a button.</summary>
        static void CostSlots(Transform parent, string name, out Image[] images, out Text[] texts, out Sprite[] icons)
        {
            // Slot names derive from name: Build3 gives Build3Cost0 to Build3Cost2, each with
            // Build3Price0 to Build3Price2 as a child.
            images = new Image[3];
            texts = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                images[i] = Picture(name + "Cost" + i, parent);
                texts[i] = Label(name + "Price" + i, images[i].transform);
            }
            // The icon array holds one sprite per CostIcons entry, five in all, whatever the
            // number of slots.
            icons = new Sprite[CostIcons.Length];
            for (int i = 0; i < icons.Length; i++) icons[i] = Sprite(CostIcons[i]);
        }

        /// <summary>
        /// Reads the numbers as (type, amount) pairs, so {1, 10, 2, 5} gives (1, 10) and (2, 5).
        /// Integer division halves the length, so a trailing odd number is dropped, and an empty
        /// list gives an empty array.
        /// </summary>
        static Vector2[] Price(params int[] typeAndAmount)
        {
            var p = new Vector2[typeAndAmount.Length / 2];
            for (int i = 0; i < p.Length; i++) p[i] = new Vector2(typeAndAmount[2 * i], typeAndAmount[2 * i + 1]);
            return p;
        }

        /// <summary>
        /// Index 0 has an empty name and a null price, and the build loop in Tabs starts at 1, so
        /// Price never sees the null. Entry 3, TURRET, costs {1, 10, 2, 5}: 10 of type 1 and 5 of
        /// type 2, which are iron and wood in the CostIcons order.
        /// </summary>
        static readonly string[] BuildInfo = { "", "MINE", "WALL", "TURRET", "TRAP", "COAL", "SPLASH TURRET", "CAMP FIRE" };
        static readonly int[][] BuildPrices =
        {
            null, new[] { 1, 3, 3, 2 }, new[] { 2, 10 }, new[] { 1, 10, 2, 5 }, new[] { 2, 5 }, new[] { 2, 3 },
            new[] { 1, 15, 3, 5 }, new[] { 2, 5, 3, 2 },
        };
        /// <summary>
        /// There are ten names for sixteen upgrade prices, so Tabs gives an empty name to indexes
        /// 10 to 15.
        /// </summary>
        static readonly string[] UpgradeInfo = { "", "", "", "", "", "", "", "FIRE HEAL UP", "HEAL 10", "HEAL 80" };
        /// <summary>
        /// Sixteen entries, one for each upgrade box from 0 to 15.
        /// </summary>
        static readonly int[][] UpgradePrices =
        {
            new[] { 0, 5 }, new[] { 1, 5 }, new[] { 2, 5, 1, 2 }, new[] { 2, 5, 1, 2 }, new[] { 2, 5 }, new[] { 1, 5 },
            new[] { 2, 8 }, new[] { 3, 3 }, new[] { 0, 1 }, new[] { 0, 5 }, new[] { 1, 8 }, new[] { 1, 8, 3, 2 },
            new[] { 2, 4 }, new[] { 2, 6 }, new[] { 1, 4 }, new[] { 1, 4, 3, 1 },
        };

        /// <summary>
        /// Builds the tab bar, the build and upgrade panels with their shop boxes, and the hidden
        /// pause panel.
        /// </summary>
        static void Tabs(Transform canvas)
        {
            var tabs = Go("Tabs", canvas).AddComponent<TabMng>();
            GameObject build = Go("BuildPanel", canvas);
            GameObject upgrade = Go("UpgradePanel", canvas);
            // The panels, buttons and button images share one index order, 0 build and 1 upgrade.
            // buttonSprites holds the on sprite, then the off sprite.
            tabs.tabGameObjects = new[] { build, upgrade };
            tabs.tabButtons = new[] { Make.Button("BuildTab", canvas), Make.Button("UpgradeTab", canvas) };
            tabs.tabImages = new[] { tabs.tabButtons[0].GetComponent<Image>(), tabs.tabButtons[1].GetComponent<Image>() };
            tabs.buttonSprites = new[] { Sprite("tab on"), Sprite("tab off") };
            // The pause button calls tabs.Exit. The pause panel is made at the end of this method.
            Make.Button("PauseButton", canvas, tabs.Exit);

            for (int n = 1; n <= 7; n++)
            {
                Button b = Make.Button("Build" + n, build.transform);
                var box = b.gameObject.AddComponent<UIConstructBox>();
                box.myButton = b;
                box.index = n;
                box.buttonSound = Sound("build");
                box.typePrice = Price(BuildPrices[n]);
                box.effectText = Label("Build" + n + "Info", b.transform, BuildInfo[n]);
                CostSlots(b.transform, "Build" + n, out box.images, out box.texts, out box.imageIcons);
            }
            for (int n = 0; n <= 15; n++)
            {
                Button b = Make.Button("Upgrade" + n, upgrade.transform);
                var box = b.gameObject.AddComponent<UIUpgradeBox>();
                box.myButton = b;
                box.index = n;
                box.buttonSound = Sound("upgrade");
                box.effectSound = Sound("level up");
                box.typePrice = Price(UpgradePrices[n]);
                box.effectText = Label("Upgrade" + n + "Info", b.transform, n < UpgradeInfo.Length ? UpgradeInfo[n] : "");
                box.icon = Picture("Upgrade" + n + "Icon", b.transform);
                // Each upgrade has three icon sprites, such as upgrade4-0 to upgrade4-2.
                box.iconImages = Sprites("upgrade" + n + "-", 3);
                CostSlots(b.transform, "Upgrade" + n, out box.images, out box.texts, out box.imageIcons);
            }

            GameObject pause = Hidden("PausePanel", canvas);
            tabs.pauseObject = pause;
            tabs.stopTexts = new[] { Label("PausePoint", pause.transform), Label("PauseWeek", pause.transform), Label("PauseBest", pause.transform) };
            // Save and quit passes true to PauseKeyInput, and Resume passes false.
            Make.Button("SaveQuit", pause.transform, () => tabs.PauseKeyInput(true));
            Make.Button("Resume", pause.transform, () => tabs.PauseKeyInput(false));
        }

        /// <summary>
        /// Seven score rows; Results makes a count label and a point label for each.
        /// </summary>
        static readonly string[] ScoreLines = { "Day", "Hour", "Meat", "Wood", "Iron", "Coal", "LCoal" };

        /// <summary>
        /// Builds the hidden result panel for ResultMng: four buttons, seven pairs of count and
        /// point labels, total and best labels, and the gems label passed in, which is the same
        /// Text that PlayerScript holds.
        /// </summary>
        static GameObject Results(Transform canvas, Text gems)
        {
            GameObject panel = Hidden("Result", canvas);
            var result = panel.AddComponent<ResultMng>();
            result.gameID = "game";
            result.zoneId = "rewardedVideo";
            result.buttons = new[] { Make.Button("Restart", panel.transform), Make.Button("MainMenu", panel.transform),
                Make.Button("ContinueGame", panel.transform), Make.Button("WatchVideo", panel.transform) };
            // The images come from buttons 2 and 3, ContinueGame and WatchVideo, so the order of
            // the buttons array matters.
            result.continueImg = result.buttons[2].GetComponent<Image>();
            result.adsImg = result.buttons[3].GetComponent<Image>();
            result.countText = new Text[7];
            result.pointText = new Text[7];
            for (int i = 0; i < 7; i++)
            {
                // For Day this gives DayCount and DayPoint.
                result.countText[i] = Label(ScoreLines[i] + "Count", panel.transform);
                result.pointText[i] = Label(ScoreLines[i] + "Point", panel.transform);
            }
            result.nowText = Label("Total", panel.transform);
            result.bestText = Label("ResultBest", panel.transform);
            result.bejewerdText = gems;
            return panel;
        }
    }
}
