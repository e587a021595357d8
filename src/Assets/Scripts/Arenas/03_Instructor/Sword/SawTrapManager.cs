/*
 * Runs the saw trap as a series of waves. Activate shows every saw lane and fades in its track,
 * then a coroutine starts each wave, waits until no saw is moving, and moves on to the next. After
 * the last wave it raises OnTrapFinished if anything is subscribed, then deactivates itself.
 */
using System;
using System.Collections;
using UnityEngine;

public class SawTrapManager : BaseTrapClass
{
    [Serializable]
    public class SawTrapSawMovementData
    {
        /// <summary>
        /// Seconds the saw waits at its start end before moving.
        /// </summary>
        public float _startingDelay = 0f;
        public bool _isStartingFromLeft = false;
        /// <summary>
        /// When false, the matching saw sits out this wave.
        /// </summary>
        public bool activate = false;
        public float _speed = 1f;
    }
    [Serializable]
    public class SawTrapWaveData
    {
        /// <summary>
        /// Entry i drives saw i. Entries beyond the saw count are ignored, and saws without an
        /// entry stay idle.
        /// </summary>
        public SawTrapSawMovementData[] _sawMovementDatas;
    }

    public SawTrap[] _sawTraps;
    public SawTrapWaveData[] _sawTrapWaveData;
    /// <summary>
    /// Multiplies every saw's per-wave speed.
    /// </summary>
    public float _movementSpeedFactor = 1f;

    public override void Init(GamePlayManager gamePlayManager)
    {
    }

    public override void Activate()
    {
        int sawTrapsCount = _sawTraps.Length;
        for (int idx = 0; idx < sawTrapsCount; idx++)
        {
            _sawTraps[idx].gameObject.SetActive(true);

            _sawTraps[idx].RevealTrack();
        }

        StartCoroutine(PlaySawWaveSequences());
    }

    public override void Complete()
    {
    }

    public override void Paused(bool paused)
    {
        foreach(SawTrap trap in _sawTraps)
        {
            trap.Pause(paused);
        }
    }

    private IEnumerator PlaySawWaveSequences()
    {
        // Waits one frame before the first wave.
        yield return false;

        int currentWave = 0;
        while (currentWave < _sawTrapWaveData.Length)
        {
            SawTrapWaveData waveData = _sawTrapWaveData[currentWave];

            int idx = 0;
            while (idx < _sawTraps.Length)
            {
                if (idx >= waveData._sawMovementDatas.Length)
                {
                    break;
                }
                SawTrapSawMovementData sawData = waveData._sawMovementDatas[idx];
                _sawTraps[idx].StartSaw(sawData, _movementSpeedFactor);
                idx++;
            }

            bool allTrapsFinished = false;
            // Polled once a frame, so a wave whose entries are all inactive still takes one frame.
            while (!allTrapsFinished)
            {
                allTrapsFinished = true;
                idx = 0;
                while (idx < _sawTraps.Length)
                {
                    if (_sawTraps[idx].isSawActive)
                    {
                        allTrapsFinished = false;
                        break;
                    }
                    idx++;
                }
                yield return false;
            }

            currentWave++;
        }

        // Invoke finishing action at the end if any were hooked up
        if (OnTrapFinished != null)
        {
            OnTrapFinished.Invoke();
        }

        gameObject.SetActive(false);
    }
}
