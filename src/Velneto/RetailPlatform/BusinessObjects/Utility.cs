using System;
using System.Linq.Expressions;

namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// Builds the predicates of LINQ queries over the DLX model (the content service's filters): a member of an entity
    /// compared with a value, and predicates joined with AND or OR, over one parameter so that LINQ to Entities can
    /// translate them.
    /// </summary>
    public static class Utility
    {
        public static Expression<Func<T, bool>> Equal<T, TValue>(Expression<Func<T, TValue>> member, TValue value)
        {
            return Compare(member, value, Expression.Equal);
        }

        public static Expression<Func<T, bool>> LessThanOrEqual<T, TValue>(Expression<Func<T, TValue>> member, TValue value)
        {
            return Compare(member, value, Expression.LessThanOrEqual);
        }

        public static Expression<Func<T, bool>> GreaterThanOrEqual<T, TValue>(Expression<Func<T, TValue>> member, TValue value)
        {
            return Compare(member, value, Expression.GreaterThanOrEqual);
        }

        public static Expression<Func<T, bool>> And<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, OnParameter(right, left.Parameters[0])), left.Parameters);
        }

        public static Expression<Func<T, bool>> Or<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(left.Body, OnParameter(right, left.Parameters[0])), left.Parameters);
        }

        private static Expression<Func<T, bool>> Compare<T, TValue>(Expression<Func<T, TValue>> member, TValue value, Func<Expression, Expression, BinaryExpression> comparison)
        {
            // the value as a closure member, so that LINQ to Entities sends it as a parameter
            Expression<Func<TValue>> constant = () => value;
            return Expression.Lambda<Func<T, bool>>(comparison(member.Body, constant.Body), member.Parameters);
        }

        private static Expression OnParameter<T>(Expression<Func<T, bool>> predicate, ParameterExpression parameter)
        {
            return new ParameterReplacer(predicate.Parameters[0], parameter).Visit(predicate.Body);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression mFrom;
            private readonly ParameterExpression mTo;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                mFrom = from;
                mTo = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == mFrom ? mTo : base.VisitParameter(node);
            }
        }
    }

    /// <summary>
    /// The kind of design a DesignToContentXRef links content to (its DesignType): the design usage types' numbers.
    /// </summary>
    public enum DesignToContentXRefType
    {
        CONTENT_DESIGN = 17,
        CREATIVE_DESIGN = 21,
        LAYOUT_DESIGN = 22,
    }
}
