/*
 * Static last-in, first-out store of point values. PopPoint returns 0 instead of throwing when
 * empty, and Reset empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PointPool
{
    private static Stack<Int32> sPoints;
    
    static PointPool()
    {
        sPoints = new Stack<int>();
    }
    
    
    public static void  Reset()
    {
        sPoints.Clear();
    }

    // access
    public static  void    PushPoint( int iPoint )
    {
        sPoints.Push( iPoint );
    }

    public static int     PopPoint()
    {
        if ( sPoints.Count == 0 ) return 0;
        return sPoints.Pop();
    }
}
