// The host's side of the stand-in engine: frames, scenes and assets, input and a reset; not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static bool composingAsset;
        internal static bool composingScene;
        static Collider mouseTarget;
        static readonly List<NativeDialog> nativeDialogs = new List<NativeDialog>();
        static readonly List<string> androidCalls = new List<string>();

        public class NativeDialog
        {
            public string Title;
            public string Message;
            public string[] Buttons;
            internal Action<string> answer;
        }

        public static IList<NativeDialog> NativeDialogs
        {
            get { return nativeDialogs.AsReadOnly(); }
        }

        public static IList<string> AndroidCalls
        {
            get { return androidCalls.AsReadOnly(); }
        }

        public static string ServerAddress { get; set; } = "127.0.0.1";

        public class FacebookAccount
        {
            public FacebookAccount(string id, string name, params FacebookAccount[] friends)
            {
                Id = id;
                Name = name;
                Friends = new List<FacebookAccount>(friends);
            }

            public string Id { get; private set; }

            public string Name { get; private set; }

            public string Email { get; set; }

            public int Level { get; set; }

            public Dictionary<int, int> Scores { get; } = new Dictionary<int, int>();

            public List<FacebookAccount> Friends { get; private set; }
        }

        public class FacebookRequest
        {
            public string Id { get; internal set; }

            public string From { get; internal set; }

            public string To { get; internal set; }

            public string Message { get; internal set; }

            public string Data { get; internal set; }
        }

        public static IList<FacebookRequest> FacebookRequests
        {
            get { return FB.requests.AsReadOnly(); }
        }

        public static IList<string> FacebookFeed
        {
            get { return FB.feed.AsReadOnly(); }
        }

        public static IDictionary<string, long> GooglePlayScores
        {
            get { return GooglePlayManager.scores; }
        }

        public static void GiveFacebookAccount(FacebookAccount account)
        {
            FB.Give(account);
        }

        public static FacebookRequest SendFacebookRequest(string from, string to, string message, string data)
        {
            return FB.Send(from, to, message, data);
        }

        public static void DeclareGooglePlayGame(IEnumerable<string> achievementIds, params (string id, string name)[] quests)
        {
            GooglePlayManager.declared.AddRange(achievementIds);
            foreach (var quest in quests)
            {
                GooglePlayQuests.quests[quest.id] = new GP_Quest { Name = quest.name };
            }
        }

        public static void CompleteGooglePlayQuest(string questId)
        {
            GooglePlayQuests.instance.Complete(questId);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return objects.Where(g => !g.destroyed).ToList();
        }

        internal static void Register(GameObject go)
        {
            if (go.inScene)
            {
                return;
            }
            go.inScene = true;
            objects.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Register(child.gameObject);
            }
        }

        internal static void Unregister(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Unregister(child.gameObject);
            }
        }

        internal static void ScheduleDestroy(Object target, float time)
        {
            destroys.Add((target, time));
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name))
            {
                sceneOrder.Add(name);
            }
            scenes[name] = build;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static GameObject Prefab(string name, Action<GameObject> compose)
        {
            bool wasComposing = composingAsset;
            composingAsset = true;
            try
            {
                GameObject prefab = new GameObject(name);
                compose(prefab);
                return prefab;
            }
            finally
            {
                composingAsset = wasComposing;
            }
        }

        public static void AddState(Animator animator, string state, string endMessage = null, params StateMachineBehaviour[] behaviours)
        {
            RuntimeAnimatorController controller = animator.runtimeAnimatorController ?? (animator.runtimeAnimatorController = new RuntimeAnimatorController());
            RuntimeAnimatorController.State added = controller.Find(state) ?? (controller.states[state] = new RuntimeAnimatorController.State());
            added.endMessage = endMessage ?? added.endMessage;
            added.behaviours.AddRange(behaviours);
            controller.defaultState = controller.defaultState ?? state;
        }

        public static void AddTransition(Animator animator, string from, string trigger, string to)
        {
            AddState(animator, to);
            animator.runtimeAnimatorController.transitions.Add((from, trigger, to));
        }

        internal static Object Asset(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        internal static bool LoadScene(string name, bool additive)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            if (!additive)
            {
                foreach (GameObject go in Objects().Where(g => g.transform.parent == null && !g.keepOnLoad))
                {
                    go.DestroyNow();
                }
                Application.loadedLevelName = name;
                Application.loadedLevel = sceneOrder.IndexOf(name);
            }
            bool wasComposing = composingScene;
            composingScene = true;
            IEnumerable<GameObject> before = Objects();
            try
            {
                build();
            }
            finally
            {
                composingScene = wasComposing;
            }
            if (!wasComposing)
            {
                foreach (GameObject go in Objects().Except(before).Where(g => g.transform.parent == null).ToList())
                {
                    go.AwakeTree();
                }
            }
            return true;
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.unscaledDeltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.fixedDeltaTime;
            Input.BeginFrame();
            ForEach(b => !b.started, b =>
            {
                b.started = true;
                Messages.Send(b, "Start", null);
            });
            if (Time.timeScale > 0f)
            {
                ForEach(b => b.started, b => Messages.Send(b, "FixedUpdate", null));
                Physics2D.Step(Time.deltaTime);
            }
            SendMouseEvents();
            ForEach(b => b.started, b => Messages.Send(b, "Update", null));
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                animator.Tick();
            }
            foreach (GameObject go in Objects())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    b.RunInvokes();
                }
            }
            RunCoroutines(false);
            ForEach(b => b.started, b => Messages.Send(b, "LateUpdate", null));
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.fixedDeltaTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        static void ForEach(Func<MonoBehaviour, bool> filter, Action<MonoBehaviour> action)
        {
            foreach (GameObject go in Objects())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.Runs && filter(b))
                    {
                        action(b);
                    }
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (GameObject go in Objects())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    foreach (Coroutine c in b.routines.ToList())
                    {
                        if (!b.destroyed && go.activeInHierarchy && c.Ready(endOfFrame))
                        {
                            c.Step();
                        }
                    }
                }
            }
        }

        static void RunDestroys()
        {
            foreach (var pending in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(pending);
                if (pending.target)
                {
                    pending.target.DestroyNow();
                }
            }
        }

        static void SendMouseEvents()
        {
            if (Camera.main == null)
            {
                return;
            }
            Vector3 world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider under = Physics.PickAt(world);
            if (Input.GetMouseButtonDown(0))
            {
                mouseTarget = under;
                if (under != null)
                {
                    under.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (Input.GetMouseButton(0) && mouseTarget)
            {
                mouseTarget.gameObject.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonUp(0) && mouseTarget)
            {
                Collider target = mouseTarget;
                mouseTarget = null;
                target.gameObject.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                if (target == under && target)
                {
                    target.gameObject.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            Input.SetButton(button, pressed);
        }

        public static void SetMouseWorld(Vector2 world)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        }

        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        internal static void OpenNativeDialog(string title, string message, string[] buttons, Action<string> answer)
        {
            nativeDialogs.Add(new NativeDialog { Title = title, Message = message, Buttons = buttons, answer = answer });
        }

        public static bool AnswerNativeDialog(string button)
        {
            NativeDialog dialog = nativeDialogs.LastOrDefault(d => d.Buttons.Any(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase)));
            if (dialog == null)
            {
                return false;
            }
            nativeDialogs.Remove(dialog);
            dialog.answer(dialog.Buttons.First(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase)));
            return true;
        }

        internal static void RecordAndroidCall(string call)
        {
            androidCalls.Add(call);
        }

        public static void SetPlatform(RuntimePlatform platform)
        {
            Application.platform = platform;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 10 && Objects().Any(); pass++)
            {
                foreach (GameObject go in Objects().Where(g => g.transform.parent == null))
                {
                    go.DestroyNow();
                }
            }
            objects.Clear();
            destroys.Clear();
            scenes.Clear();
            sceneOrder.Clear();
            assets.Clear();
            mouseTarget = null;
            nativeDialogs.Clear();
            androidCalls.Clear();
            ServerAddress = "127.0.0.1";
            FB.Reset();
            GooglePlayManager.declared.Clear();
            GooglePlayManager.scores.Clear();
            GooglePlayQuests.quests.Clear();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Physics2D.Reset();
        }
    }
}
