using System;
using System.Data;
using dba;
using Xunit;

namespace Backend.Tests
{
  /// <summary>What every test uses: the test database that test.sh starts, import lines, and a
  /// direct read of a table.</summary>
  static class Teste
  {
    public static readonly string Banco = Environment.GetEnvironmentVariable("BANCO_TESTE") ?? "ldp_teste";

    // One line of an interface file, as the caller hands it to IncluiDados.
    public static DataRow Linha(string Operacao, string Dados)
    {
      DataTable Tabela = new DataTable();
      Tabela.Columns.Add("Operacao");
      Tabela.Columns.Add("Dados");
      return Tabela.Rows.Add(Operacao, Dados);
    }

    // The rows of a query on the test database (or on pub, when the query names it).
    public static DataTable Consulta(string Sql)
    {
      DbAcesso Db = new DbAcesso();
      DataSet Ds = Db.execSql(Sql, Banco);
      Assert.Empty(Db.Erros);
      return Ds.Tables[0];
    }
  }
}
