/*
 * Static Print method takes a string; its body never reads it.
 */
using System;

namespace AlteLix.FlyView 
{ 
    public static class Log        {   

        public static void Print(string s)
        {
try {
}
catch (Exception ex) 

{
}
        }
    }


  }
