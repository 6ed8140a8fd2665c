/*
 * Turns property selector lambdas such as x => x.Name into a property name, a compiled getter or a
 * compiled setter. GetMember validates the selector and is the shared first step for the name and
 * setter paths. The getter only compiles the lambda as given, so it skips that validation.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Belrelio
{
    public static class LambdaHelper
    {
        public static MemberExpression GetMember<TOwnerType, TPropertyType>( Expression<Func<TOwnerType, TPropertyType>> propertySelector )
        {
            // A body like x => x.Count + 1 throws here, while a field access passes this check but
            // fails the property check below.
            if (propertySelector.Body.NodeType != ExpressionType.MemberAccess)
                throw new ArgumentException("A property selector expression has an incorrect format");

            var body = propertySelector.Body;
            var member = body as MemberExpression;

            if (member.Member.MemberType != MemberTypes.Property)
                throw new ArgumentException("A selected member is not a property");

            return member;
        }

        public static string GetPropertyName<TOwnerType, TPropertyType>(Expression<Func<TOwnerType, TPropertyType>> propertySelector) 
        {
            MemberExpression member = GetMember(propertySelector);

            return member.Member.Name;
        }

        public static Func<TOwnerType, TPropertyType> CreateGetter<TOwnerType, TPropertyType>(Expression<Func<TOwnerType, TPropertyType>> propertySelector)
        {
            return propertySelector.Compile();
        }

        public static Action<TOwnerType, TPropertyType> CreateSetter<TOwnerType, TPropertyType>(Expression<Func<TOwnerType, TPropertyType>> propertySelector)
        {
            MemberExpression member = GetMember(propertySelector);
            var property = (member.Member as PropertyInfo);

            // Builds (arg1, arg2) => arg1.Property = arg2 as an expression tree and compiles it
            // into a reusable delegate. Expression.Assign throws if the property has no setter.
            var instanceParameter = Expression.Parameter(typeof(TOwnerType), "arg1");
            var valueParameter = Expression.Parameter(typeof(TPropertyType), "arg2");

            var assignExpr = Expression.Assign(Expression.Property(instanceParameter, property), valueParameter);

            var lambdaAssign = Expression.Lambda<Action<TOwnerType, TPropertyType>>(assignExpr, instanceParameter, valueParameter);
            return lambdaAssign.Compile();
        }
    }
}
