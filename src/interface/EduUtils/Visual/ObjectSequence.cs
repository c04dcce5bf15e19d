using UnityEngine;

namespace EduUtils.Visual {
    // Shows one of its direct children at a time.
    public class ObjectSequence : MonoBehaviour {
        GameObject[] childCache;
        int currentIndex;
        bool indexSet;

        // Its direct children in order, as they were when it woke (or when first asked for, if that was before).
        public GameObject[] children {
            get {
                if (childCache == null) {
                    childCache = new GameObject[transform.childCount];
                    for (int i = 0; i < childCache.Length; i++)
                        childCache[i] = transform.GetChild(i).gameObject;
                }
                return childCache;
            }
        }

        void Awake() {
            childCache = children;
        }

        // Until set, the index of the first active child (0 if none is active).
        public int CurrentChildIndex {
            get {
                if (indexSet)
                    return currentIndex;
                GameObject[] all = children;
                for (int i = 0; i < all.Length; i++)
                    if (all[i] != null && all[i].activeSelf)
                        return i;
                return 0;
            }
        }

        public GameObject CurrentChild {
            get { return children[CurrentChildIndex]; }
        }

        // Shows child index and hides the others.
        public void setCurrentChildIndex(int index) {
            GameObject[] all = children;
            for (int i = 0; i < all.Length; i++)
                if (all[i] != null)
                    all[i].SetActive(i == index);
            currentIndex = index;
            indexSet = true;
        }
    }
}
