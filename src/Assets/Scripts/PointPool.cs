using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PointPool
{
    private static Stack<Int32> mPoints;
    
    static PointPool()
    {
        mPoints = new Stack<int>();
    }
    
    
    public static void  Reset()
    {
        mPoints.Clear();
    }

    // access
    public static  void    PushPoint( int i )
    {
        mPoints.Push( i );
    }

    public static int     PopPoint()
    {
        if ( mPoints.Count == 0 ) return 0;
        return mPoints.Pop();
    }
}
