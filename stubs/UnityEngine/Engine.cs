// Stand-in for the Unity 4 engine, not the engine: the host's side. The host registers the levels and
// resources and steps frames; each frame runs the scripts' messages in the engine's order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        internal static int levelToLoad = -1;
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Levels are numbered in the order they are added; build makes the level's objects.</summary>
        public static void AddLevel(string name, Action build)
        {
            levels.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>An asset, such as an AudioClip or a Prefab, named after the last part of its path.</summary>
        public static void AddResource(string path, Object asset)
        {
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            Resources.assets[path] = asset;
        }

        /// <summary>One frame. True when it ended by loading a level, whose objects have not started yet.</summary>
        public static bool Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            EnterTriggers();
            MonoBehaviour[] behaviours = Object.FindSceneObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Send("Update");
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Send("OnGUI");
            foreach (AudioSource source in Object.FindSceneObjectsOfType(typeof(AudioSource)))
                source.timeLeft -= deltaTime;

            ReleasePresses();
            foreach (Object obj in toDestroy.ToArray())
                DestroyNow(obj);
            toDestroy.Clear();
            if (levelToLoad < 0)
                return false;
            LoadLevel();
            return true;
        }

        /// <summary>Clears the scene, the registrations and every recorded value.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            toDestroy.Clear();
            levels.Clear();
            levelToLoad = -1;
            touching.Clear();
            Resources.assets.Clear();
            PlayerPrefs.values.Clear();
            Physics.ignored.Clear();
            ReleasePresses();
            Input.axes.Clear();
            Input.mousePosition = Vector3.zero;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            Application.quitCalled = false;
            Application.openedURL = null;
        }

        private static void ReleasePresses()
        {
            Input.buttonsDown.Clear();
            Input.keysDown.Clear();
            Input.mouseButtonsDown.Clear();
        }

        /// <summary>A CharacterController whose box starts to overlap an enabled trigger's box.</summary>
        private static void EnterTriggers()
        {
            Collider[] colliders = Object.FindSceneObjectsOfType(typeof(Collider)).Cast<Collider>().Where(collider => collider.enabled).ToArray();
            List<(Collider, Collider)> now = new List<(Collider, Collider)>();
            foreach (Collider mover in colliders.OfType<CharacterController>())
                foreach (Collider trigger in colliders)
                    if (trigger.isTrigger && trigger != mover && !Physics.GetIgnoreCollision(mover, trigger) && mover.Overlaps(trigger))
                        now.Add((mover, trigger));

            foreach ((Collider mover, Collider trigger) in now.Where(pair => !touching.Contains(pair)))
            {
                Send(mover.gameObject, "OnTriggerEnter", trigger);
                Send(trigger.gameObject, "OnTriggerEnter", mover);
            }
            touching = new HashSet<(Collider, Collider)>(now);
        }

        private static void Send(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(message, argument);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                go.transform.parent = null;
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component component in go.components)
                    component.destroyed = true;
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        /// <summary>The scene's objects go, except those kept by DontDestroyOnLoad, then the level is built.</summary>
        private static void LoadLevel()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToArray())
                DestroyNow(go);
            Application.loadedLevel = levelToLoad;
            Application.loadedLevelName = levels[levelToLoad].Key;
            levelToLoad = -1;
            levels[Application.loadedLevel].Value();
        }
    }
}
