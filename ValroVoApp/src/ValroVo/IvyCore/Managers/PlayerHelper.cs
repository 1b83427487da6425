/*
 * Declares an internal class with no members, so it holds no state.
 */
using System.Timers;
using log4net;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Managers;

namespace ValroVo.IvyCore.Managers
{
    class PlayerHelper
    {
    }
}
