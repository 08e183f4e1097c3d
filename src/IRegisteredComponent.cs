/*
 * Declares a contract whose implementers return a base class type from one method.
 */
using System;

public interface IRegisteredComponent
{
	Type GetRegisteredComponentBaseClassType();
}
