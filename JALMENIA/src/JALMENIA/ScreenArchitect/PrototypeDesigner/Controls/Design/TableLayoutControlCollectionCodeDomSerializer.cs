/*
 * Turns the contents of a table layout's control collection into CodeDOM statements, one Add call
 * for each control that needs writing. When the container reports a cell for the control, its
 * column and row are appended to the call. SerializeCollection first works out whether the
 * collection's owner is itself inherited. It then filters each value by its InheritanceAttribute,
 * serializes it to an expression through the base serializer, and wraps that expression in an Add
 * invocation on the target expression.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.StandardControls.Design.Table;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	public class TableLayoutControlCollectionCodeDomSerializer : CollectionCodeDomSerializer
	{
		protected override object SerializeCollection(IDesignerSerializationManager manager, CodeExpression targetExpression, Type targetType, System.Collections.ICollection originalCollection, System.Collections.ICollection valuesToSerialize)
		{
			CodeStatementCollection statements = new CodeStatementCollection();
			CodeMethodReferenceExpression method = new CodeMethodReferenceExpression(targetExpression, "Add");
			TableLayoutControlCollection collection = (TableLayoutControlCollection)originalCollection;
			
			// An empty set of values yields an empty statement collection, not null.
			if (valuesToSerialize.Count > 0)
			{
				bool isInherited = false;
				// The owner is looked at only when the expression context on the manager's stack
				// refers to this same target expression; otherwise isInherited stays false.
				ExpressionContext ctx = (ExpressionContext)manager.Context[typeof(ExpressionContext)];
				if (ctx != null && ctx.Expression == targetExpression)
				{
					IComponent comp = ctx.Owner as IComponent;
					if (comp != null)
					{
						InheritanceAttribute attrib = (InheritanceAttribute)TypeDescriptor.GetAttributes(comp)[typeof(InheritanceAttribute)];
						isInherited = attrib != null && attrib.InheritanceLevel == InheritanceLevel.Inherited;
					}
				}

				foreach (object current in valuesToSerialize)
				{
					// Non-component values are always written. Components are skipped when they
					// are read-only inherited, or when they are inherited and the owning component
					// is inherited as well.
					bool shouldSerialize = !(current is IComponent);
					if (!shouldSerialize)
					{
						InheritanceAttribute attrib = (InheritanceAttribute)TypeDescriptor.GetAttributes(current)[typeof(InheritanceAttribute)];
						if (attrib != null)
						{
							if (attrib.InheritanceLevel == InheritanceLevel.InheritedReadOnly)
							{
								shouldSerialize = false;
							}
							else if (attrib.InheritanceLevel == InheritanceLevel.Inherited && isInherited != false)
							{
								shouldSerialize = false;
							}
							else
							{
								shouldSerialize = true;
							}
						}
						else
						{
							shouldSerialize = true;
						}
					}
					if (shouldSerialize)
					{
						CodeMethodInvokeExpression em = new CodeMethodInvokeExpression();
						em.Method = method;
						CodeExpression exp = base.SerializeToExpression(manager, current);
						// A value not of type Control gets a cast, so the emitted call passes a
						// Control expression to Add.
						if (exp != null && !typeof(Control).IsAssignableFrom(current.GetType()))
						{
							exp = new CodeCastExpression(typeof(Control), exp);
						}
						if (exp != null)
						{
							int column = collection.Container.GetColumn((Control)current);
							int row = collection.Container.GetRow((Control)current);
							em.Parameters.Add(exp);
							// Position is appended only when at least one coordinate is set:
							// column 2 and row -1 emits Add(x, 2, -1), while -1 and -1 emits just
							// Add(x).
							if (column != -1 || row != -1)
							{
								em.Parameters.Add(new CodePrimitiveExpression(column));
								em.Parameters.Add(new CodePrimitiveExpression(row));
							}
							statements.Add(em);
						}
					}
				}
			}
			return statements;
		}
	}
}
