/*
 * Decides which lanes should spawn a bubble as time passes. Spawn lists become Patterns, queues of
 * lane and time entries that are held in a stack. CreateAtWhichLane is called each step with the
 * elapsed time: it takes the next pattern, or makes a new random one when the stack is empty, and
 * dequeues every entry whose time has passed. Init must run before CreateAtWhichLane, because the
 * stack is created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatternGenerator
{
    public struct SpawnInformation
    {
        public int lane;
        public float spawnTime;

        public SpawnInformation(int lane, float spawnTime)
        {
            this.lane = lane;
            this.spawnTime = spawnTime;
        }
    }

    public struct AllPaternsInfo
    {
        public float totalTime;
        public float lastPatternTime;
        public int numberOfElements;

        public AllPaternsInfo(float totalTime, float lastPatternTime, int numberOfElements)
        {
            this.totalTime = totalTime;
            this.lastPatternTime = lastPatternTime;
            this.numberOfElements = numberOfElements;
        }
    }

    public class Pattern
    {
        public float maxTime;
        public Queue<SpawnInformation> patternQueue;
        /// <summary>
        /// The queue keeps list order, and maxTime becomes the largest spawnTime. Entries must be
        /// listed in ascending time, since dequeuing stops at the first entry not yet due; an entry
        /// at 0.5 placed after one at 1.0 would wait until 1.0 had passed.
        /// </summary>
        public Pattern(List<SpawnInformation> pattern)
        {
            patternQueue = new Queue<SpawnInformation>();
            foreach (var item in pattern)
            {
                patternQueue.Enqueue(item);
                if (item.spawnTime > maxTime)
                {
                    maxTime = item.spawnTime;
                }
            }
        }

        public int sizeOfPattern
        {
            get
            {
                return patternQueue.Count;
            }
        }
    }

    Stack<Pattern> allPatterns;

    public PatternGenerator()
    {
    }

    public AllPaternsInfo Init(int numberOfPatterns)
    {
        allPatterns = new Stack<Pattern>();
        AllPaternsInfo ret = new AllPaternsInfo(0, 0, 0);
        for (int i = 0; i < numberOfPatterns; i++)
        {
            Pattern p = getRandomPattern();
            if (i == 0)
            {
                // The first pattern is pushed first, so it is popped last, which is why its time
                // is reported as the last pattern time.
                ret.lastPatternTime = p.maxTime;
            }
            allPatterns.Push(p);
            // totalTime sums the patterns' maxTime and numberOfElements sums their entry counts.
            ret.totalTime += p.maxTime;
            ret.numberOfElements += p.sizeOfPattern;
        }

        return ret;
    }

    Pattern getRandomPattern()
    {
        // Always builds from Example1, so each pattern is a single spawn on lane 0, 1 or 2 at 0.5,
        // because Random.Range excludes its integer maximum.
        return new Pattern(Example1());
    }

    List<List<SpawnInformation>> patternsFromModel;
    float currentPatternTime = 0;
    Pattern currentPattern;
    public List<int> CreateAtWhichLane(float deltaTime)
    {
        // When a new pattern is taken below, the time is reset to 0, so the delta of that call is
        // dropped.
        currentPatternTime += deltaTime;
        if (currentPattern == null || currentPattern.sizeOfPattern == 0)
        {
            if (allPatterns.Count > 0 && allPatterns.Peek() != null)
            {
                currentPattern = allPatterns.Pop();
                currentPatternTime = 0;
            }
            else 
            {
                allPatterns.Push(getRandomPattern());
                currentPattern = allPatterns.Pop();
                currentPatternTime = 0;
            }
        }
        List<int> toRet = new List<int>();

        // Strict less-than: with steps of 0.012, an entry at 0.5 comes out on the 42nd step
        // (0.504). Entries that share a time leave together in one call.
        while (currentPattern.sizeOfPattern > 0 && currentPattern.patternQueue.Peek().spawnTime < currentPatternTime)
        {
            toRet.Add(currentPattern.patternQueue.Dequeue().lane);
        }

        // An empty list means nothing was due this step.
        return toRet;
    }

    public List<SpawnInformation> Example1()
    {
        List<SpawnInformation> lst = new List<SpawnInformation>();
        lst.Add(new SpawnInformation(Random.Range(0, 3), 0.5f));
        return lst;
    }

    /// <summary>
    /// Uses lanes 0 to 3, so it needs four lanes.
    /// </summary>
    public List<SpawnInformation> Example2()
    {
        List<SpawnInformation> lst = new List<SpawnInformation>();
        lst.Add(new SpawnInformation(3, 0.5f));
        lst.Add(new SpawnInformation(2, 0.5f));
        lst.Add(new SpawnInformation(1, 1.0f));
        lst.Add(new SpawnInformation(1, 1.5f));
        lst.Add(new SpawnInformation(0, 2.0f));
        lst.Add(new SpawnInformation(2, 2.0f));
        lst.Add(new SpawnInformation(1, 2.5f));
        lst.Add(new SpawnInformation(3, 2.5f));
        lst.Add(new SpawnInformation(0, 3.0f));
        lst.Add(new SpawnInformation(2, 3.0f));
        return lst;
    }
}
