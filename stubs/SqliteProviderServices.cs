// Stand-in for an Entity Framework 6 provider for SQLite through Mono.Data.Sqlite (none that loads
// here is served): SQL Server's manifest for the model's types, and SQLite SQL for the query, insert
// and delete trees that this site makes, with every value passed as a parameter.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace Stubs
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // Returns SQL Server 2008's manifest, so types map as SQL Server types, where a SQLite
            // provider supplies its own manifest.
            return SqlProviderServices.Instance.GetProviderManifest("2008");
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateCommand();
            string Parameter(string name, object value)
            {
                var p = command.CreateParameter();
                p.ParameterName = name;
                p.Value = value;
                command.Parameters.Add(p);
                return "@" + name;
            }
            string Name(string name) => "\"" + name + "\"";
            string From(DbExpressionBinding b) => " FROM " + (b.Expression is DbScanExpression ? Sql(b.Expression) : "(" + Sql(b.Expression) + ")") + " AS " + Name(b.VariableName);
            string Sql(DbExpression e)
            {
                switch (e)
                {
                    case DbScanExpression s: return Name(s.Target.Name);
                    case DbProjectExpression p: return "SELECT " + Sql(p.Projection) + From(p.Input);
                    case DbNewInstanceExpression n: return string.Join(", ", n.Arguments.Select((a, i) => Sql(a) + " AS " + Name(((RowType)n.ResultType.EdmType).Properties[i].Name)));
                    case DbFilterExpression f: return "SELECT *" + From(f.Input) + " WHERE " + Sql(f.Predicate);
                    case DbLimitExpression l: return "SELECT * FROM (" + Sql(l.Argument) + ") LIMIT " + Sql(l.Limit);
                    case DbPropertyExpression p: return Sql(p.Instance) + "." + Name(p.Property.Name);
                    case DbVariableReferenceExpression v: return Name(v.VariableName);
                    case DbComparisonExpression c when c.ExpressionKind == DbExpressionKind.Equals: return Sql(c.Left) + " = " + Sql(c.Right);
                    case DbParameterReferenceExpression r: return "@" + r.ParameterName;
                    case DbConstantExpression k: return Parameter("c" + command.Parameters.Count, k.Value);
                    case DbNullExpression _: return "NULL";
                }
                // Only these expression kinds translate, and comparison only for equality; any
                // other kind throws here, where a full provider handles them.
                throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            foreach (var p in commandTree.Parameters)
            {
                Parameter(p.Key, null);
            }
            switch (commandTree)
            {
                case DbQueryCommandTree q:
                    command.CommandText = Sql(q.Query);
                    break;
                case DbInsertCommandTree i:
                    var set = i.SetClauses.Cast<DbSetClause>().ToList();
                    command.CommandText = "INSERT INTO " + Sql(i.Target.Expression) + " (" + string.Join(", ", set.Select(s => Name(((DbPropertyExpression)s.Property).Property.Name)))
                        + ") VALUES (" + string.Join(", ", set.Select(s => Sql(s.Value))) + ")";
                    break;
                case DbDeleteCommandTree d:
                    command.CommandText = "DELETE FROM " + Sql(d.Target.Expression) + " AS " + Name(d.Target.VariableName) + " WHERE " + Sql(d.Predicate);
                    break;
                // Update and function command trees throw here, though EF providers translate
                // updates.
                default:
                    throw new NotSupportedException(commandTree.CommandTreeKind.ToString());
            }
            return CreateCommandDefinition(command);
        }
    }
}
