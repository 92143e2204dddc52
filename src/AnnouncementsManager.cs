/*
 * Plays announcement clips one after another forever, waiting a random real-time delay between
 * minDelay and maxDelay before each. The coroutine starts in Awake. It steps through the clips in
 * inspector order or in a shuffled copy, wraps to the first clip after the last, and waits until
 * each clip stops before starting the next delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnnouncementsManager : Singleton<AnnouncementsManager> {

    public AudioSource[] announcements;
    private List<AudioSource> randomizedAnnouncements;
    [Range(0f, 100f)]
    public float minDelay;
    [Range(0f, 100f)]
    public float maxDelay;
    public MinMax delay;
    public bool randomizeOrder;
    private float currentDelay;
    private float counter;

    private void Awake() {
        CacheSingleton(this);
        StartCoroutine(PlayRoutine());
    }

    private void Update() {

    }

    private IEnumerator PlayRoutine() {
        float waitForSeconds = 0;
        int id = -1;
        randomizedAnnouncements = new List<AudioSource>(announcements);
        while (true) {
            waitForSeconds = Random.Range(minDelay, maxDelay);
            yield return Yielders.GetRealTime(waitForSeconds);
            AudioSource chosenAudio;
            if (randomizeOrder) {
                // The id == -1 test runs before the wrap below resets id, so the copy is shuffled
                // only on the first pass, and later cycles repeat that same order.
                if (id == -1) {
                    randomizedAnnouncements.Shuffle();
                }
                if (id >= randomizedAnnouncements.Count - 1) {
                    id = -1;
                }
                id++;
                chosenAudio = randomizedAnnouncements[id];
            } else {
                if (id >= announcements.Length - 1) {
                    id = -1;
                }
                id++;
                chosenAudio = announcements[id];
            }
            chosenAudio.Play();
            while (chosenAudio.isPlaying) {
                yield return null;
            }
        }
    }

    [ContextMenu("Print")]
    private void Print() {
        
    }
}
