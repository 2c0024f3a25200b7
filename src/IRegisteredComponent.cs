/*
 * Lets a component report the base class type it is registered under.
 */
using System;
using Fentaza.ChainEngine.Core;

public interface IRegisteredComponent
{

	System.Type GetRegisteredComponentBaseClassType();
}
