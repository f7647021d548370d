using System;
using System.Runtime.InteropServices;

namespace TorraNor.FODDs.vyg2FOD
{
    // The COM class interfaces of the plug-in's public classes. The classes are AutoDispatch, so
    // COM clients reach their public members by name; these carry no members of their own.

    public interface _fodDescriptions
    {
    }

    public interface _fodDescription
    {
    }

    public interface _vyg2AsAppliedReader
    {
    }

    public interface _vyg2GrainReader
    {
    }

    public interface _vyg2File
    {
    }

    public interface _vyg2Writer
    {
    }

    public interface Ivyg2ZeroLengthRepair
    {
        bool Repair(string fullPath);
    }
}
