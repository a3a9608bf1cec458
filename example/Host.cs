// The host: does what Unity and the scene files would do for the scripts in src/. It registers the
// assets, builds the objects of each scene with the fields the inspector would set, runs the frames
// and turns typed commands into keys, the pointer and button clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static GameObject pointed;
    static GameObject popupPrefab, messagePrefab;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // Registers the assets and scenes and opens the menu.
    public static void Start()
    {
        Engine.Reset();
        pointed = null;
        Engine.Build(RegisterAssets);
        Engine.RegisterScene(0, BuildMenu);
        Engine.RegisterScene(1, () => BuildLevel(true));
        Engine.RegisterScene(2, () => BuildLevel(false));
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    // Runs commands, one a line; each runs at least one frame.
    public static void Run(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0)
            {
                continue;
            }
            int frames = word.Length > 2 && int.TryParse(word[2], out int n) ? n : 1;
            switch (word[0])
            {
                case "wait":
                    Frames(word.Length > 1 ? int.Parse(word[1]) : 1);
                    break;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(word[1]);
                    Input.Press(key);
                    Frames(frames);
                    Input.Release(key);
                    Frames(1);
                    break;
                case "pad":
                    Pad(word[1], frames);
                    break;
                case "click":
                    Button button = GameObject.Find(word[1])?.GetComponent<Button>();
                    if (button == null)
                    {
                        Console.WriteLine("no button " + word[1]);
                    }
                    button?.onClick.Invoke();
                    Frames(1);
                    break;
                case "point":
                    Point(word.Length > 1 ? GameObject.Find(word[1]) : null);
                    Frames(1);
                    break;
                case "look":
                    Frames(1);
                    Look();
                    break;
                default:
                    Console.WriteLine("commands: wait N, key NAME N, pad left|right|attack|jump N, click NAME, point [NAME], look");
                    break;
            }
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    // The on-screen pad: 1 while held, 2 when released.
    static void Pad(string button, int frames)
    {
        PlayerController pc = UnityEngine.Object.FindObjectOfType<PlayerController>();
        Action<int> set = button switch
        {
            "left" => pc.setMoveLeft,
            "right" => pc.setMoveRight,
            "attack" => pc.setAttack,
            _ => pc.setJump,
        };
        set(1);
        Frames(frames);
        set(2);
        Frames(1);
    }

    static void Point(GameObject target)
    {
        if (pointed)
        {
            pointed.GetComponents<IPointerExitHandler>().ToList().ForEach(h => h.OnPointerExit(new PointerEventData()));
        }
        pointed = target;
        if (target)
        {
            Input.mousePosition = target.transform.position;
            target.GetComponents<IPointerEnterHandler>().ToList().ForEach(h => h.OnPointerEnter(new PointerEventData()));
        }
    }

    static void Look()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
        foreach (Animator anim in UnityEngine.Object.FindObjectsOfType<Animator>())
        {
            var on = anim.bools.Where(p => p.Value).Select(p => p.Key).Concat(anim.triggers.Select(p => p.Key + " x" + p.Value));
            Console.WriteLine(anim.name + " animator: " + string.Join(", ", on));
        }
        foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>())
        {
            Console.WriteLine(enemy.name + " at " + enemy.transform.position + ", hp " + enemy.hp.ToString("f2"));
        }
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        Console.WriteLine(player ? "player at " + player.transform.position : "no player");
    }

    static void RegisterAssets()
    {
        GameObject monster = new GameObject("Monster", typeof(Enemy), typeof(RandomWandering), typeof(PolygonCollider2D)) { tag = "Enemy" };
        monster.GetComponent<PolygonCollider2D>().isTrigger = true;
        monster.GetComponent<PolygonCollider2D>().size = new Vector2(0.8f, 0.8f);
        Resources.Register("Prefabs/Monster", monster);

        ItemImage itemImage = new GameObject("ItemImage", typeof(RectTransform), typeof(ItemImage)).GetComponent<ItemImage>();
        itemImage.itemImage = UI<Image>("Icon", itemImage.transform);
        itemImage.itemCount = UI<Text>("Count", itemImage.transform);
        itemImage.itemText = UI<Text>("Name", itemImage.transform);
        Resources.Register("Prefabs/ItemImage", itemImage.gameObject);

        foreach (string path in new[] { "Item/Consumable/hp_potion", "Item/Consumable/mp_potion", "UI/question_mark" })
        {
            Resources.Register(path, new Sprite { name = path });
        }

        popupPrefab = Engine.Asset(new GameObject("PopupText", typeof(RectTransform), typeof(Text), typeof(TextController)));
        messagePrefab = new GameObject("MessageItem", typeof(RectTransform));
        messagePrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 30);
        UI<Text>("Text", messagePrefab.transform);
        Engine.Asset(messagePrefab);
    }

    static T UI<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform), typeof(T));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go.GetComponent<T>();
    }

    static Button UIButton(string name, Transform parent, Action onClick = null)
    {
        Button button = UI<Button>(name, parent);
        if (onClick != null)
        {
            button.onClick.AddListener(() => onClick());
        }
        return button;
    }

    static BoxCollider2D Box(string name, float x, float y, float width, float height, bool trigger)
    {
        var box = new GameObject(name, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        box.transform.position = new Vector3(x, y, 0);
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static void BuildMenu()
    {
        MenuSceneManager menu = new GameObject("MenuSceneManager", typeof(MenuSceneManager)).GetComponent<MenuSceneManager>();
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        UIButton("NewGameButton", canvas, menu.NewGame);
        UIButton("ContinueButton", canvas, menu.ContinueGame);
    }

    // Level 1 is the town, level 2 the field; both share the player, camera, HUD and managers.
    static void BuildLevel(bool town)
    {
        Box("Floor", 0, -1, 200, 1, false).gameObject.tag = "Floor";

        GameObject player = new GameObject("Player", typeof(Player), typeof(PlayerController), typeof(Animator), typeof(Rigidbody2D),
            typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ShutHurt), typeof(AttackClip)) { tag = "Player" };
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        Box("Hurt", 0, 0, 0.6f, 1, true).transform.SetParent(player.transform, false);
        BoxCollider2D hitbox = Box("Attack", 0.5f, 0, 0.6f, 0.6f, true);
        hitbox.gameObject.AddComponent<AttackJudgement>();
        hitbox.enabled = false;
        hitbox.transform.SetParent(player.transform, false);
        player.GetComponent<AttackClip>().hitbox = hitbox;

        BoxCollider2D range = Box("CameraRange", 10, 3, 44, 12, true);
        range.enabled = false;
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraFollow)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<CameraFollow>().target = player.transform;
        camera.GetComponent<CameraFollow>().range = range.gameObject;

        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        player.GetComponent<ShutHurt>().prefabs = popupPrefab;
        player.GetComponent<ShutHurt>().canvasTransform = canvas;
        foreach (string name in new[] { "HP_Slider", "MP_Slider", "EXP_Slider" })
        {
            UI<Slider>(name, canvas);
        }
        foreach (string name in new[] { "hp_text", "mp_text", "exp_text", "level_text" })
        {
            UI<Text>(name, canvas);
        }

        Transform log = UI<RectTransform>("LogUI", canvas, -600, -300);
        InitMessage messages = UI<InitMessage>("Scroll View", log);
        messages.gameObject.AddComponent<ScrollRect>();
        messages.item = messagePrefab;
        UI<RectTransform>("MessageContent", messages.transform).sizeDelta = new Vector2(300, 90);

        GridPanel grids = UI<GridPanel>("GridPanel", canvas, 400, 0);
        grids.gameObject.AddComponent<Animator>();
        grids.grids = Enumerable.Range(0, 6).Select(i => UI<GridImage>("Grid" + i, grids.transform, 60 * i, 0).transform).ToArray();
        ItemManager items = new GameObject("ItemManager", typeof(ItemManager)).GetComponent<ItemManager>();
        items.hp_text = UI<Text>("hp_potion_count", canvas);
        items.mp_text = UI<Text>("mp_potion_count", canvas);
        string[] potions = { "小红瓶", "小蓝瓶" }, icons = { "Item/Consumable/hp_potion", "Item/Consumable/mp_potion" };
        for (int i = 0; i < 2; i++)
        {
            ItemImage potion = UnityEngine.Object.Instantiate(Resources.Load<ItemImage>("Prefabs/ItemImage"));
            potion.transform.SetParent(grids.grids[i], false);
            potion.UpdateItem(potions[i]);
            potion.UpdateItemImage(Resources.Load<Sprite>(icons[i]));
        }

        ToolTip toolTip = UI<ToolTip>("ToolTip", canvas);
        toolTip.gameObject.AddComponent<Animator>();
        toolTip.toolTipText = UI<Text>("ToolTipText", toolTip.transform);

        UIWindow window = UI<UIWindow>("UIWindow", canvas);
        window.gameObject.AddComponent<Animator>();
        window.windowTitle = UI<Text>("WindowTitle", window.transform);
        window.mainContent = UI<Text>("MainContent", window.transform);
        window.leftButton = UIButton("LeftButton", window.transform);
        window.leftButtonName = UI<Text>("LeftButtonText", window.leftButton.transform);
        window.rightButton = UIButton("RightButton", window.transform);
        window.rightButtonName = UI<Text>("RightButtonText", window.rightButton.transform);

        NpcTalk talk = UI<NpcTalk>("NpcTalk", canvas);
        talk.gameObject.AddComponent<Animator>();
        talk.npc_name = UI<Text>("NpcName", talk.transform);
        talk.npc_talk_content = UI<Text>("NpcTalkContent", talk.transform);
        talk.npc_image = UI<Image>("NpcImage", talk.transform);

        MenuPanel menu = UI<MenuPanel>("MenuPanel", canvas);
        menu.gameObject.AddComponent<Animator>();
        menu.itemBtn = UIButton("ItemButton", menu.transform);
        menu.missionBtn = UIButton("MissionButton", menu.transform);
        menu.skillBtn = UIButton("SkillButton", menu.transform);
        menu.mainMenuBtn = UIButton("MainMenuButton", menu.transform);
        UIButton("MenuButton", canvas, menu.ShowOrHide);

        new GameObject("KnapsackManager", typeof(KnapsackManager)).GetComponent<KnapsackManager>().canvasTransform = canvas;
        GameManager game = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        game.DontDestroyObjects = new GameObject[0];
        UIButton("BackPackButton", canvas, game.ShowBackPack);
        UIButton("GetItemButton", canvas, game.GetNewItem);
        UIButton("AddEnemyButton", canvas, game.AddEnemy);
        new GameObject("PlayerSetupPoint", typeof(PlayerSetupPoint)).transform.position = new Vector3(0, 0.1f, 0);

        if (town)
        {
            Npc npc = Box("Npc", 4, 0.3f, 1, 1.4f, true).gameObject.AddComponent<Npc>();
            npc.npc_name = "老人";
            npc.npc_image = new Sprite { name = "npc" };
            npc.firstGesture = "你好，年轻人。\\n东边的野外有怪物，小心。";
            npc.leavingGesture = "一路小心。";
            Box("TransportPoint", 8, 0.5f, 1, 1.4f, true).gameObject.AddComponent<TransportPoint>().levelId = 2;
        }
        else
        {
            EnemyMaker maker = new GameObject("EnemyMaker", typeof(EnemyMaker)).GetComponent<EnemyMaker>();
            maker.y = -0.163f;
            maker.leftPoint = new GameObject("LeftPoint");
            maker.leftPoint.transform.position = new Vector3(2, maker.y, 0);
            maker.rightPoint = new GameObject("RightPoint");
            maker.rightPoint.transform.position = new Vector3(10, maker.y, 0);
            foreach (float x in new[] { 1.8f, 10.2f })
            {
                new GameObject("BackPoint") { tag = "BackPoint" }.transform.position = new Vector3(x, maker.y, 0);
            }
            Box("TransportPoint", -8, 0.5f, 1, 1.4f, true).gameObject.AddComponent<TransportPoint>().levelId = 1;
        }
    }
}

// The host's stand-in for the attack clip: the hitbox is on only while the Animator's "Attack"
// bool is.
public class AttackClip : MonoBehaviour
{
    public Collider2D hitbox;

    void FixedUpdate()
    {
        hitbox.enabled = GetComponent<Animator>().GetBool("Attack");
    }
}
