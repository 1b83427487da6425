/*
 * Declares MbrManager as a public class with no members.
 */
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Managers
{
    public class MbrManager
    {
    }
}
