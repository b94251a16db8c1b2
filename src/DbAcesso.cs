using System;
using System.Collections;
using System.Data;
using MySqlConnector;

namespace dba
{
  /// <summary>
  /// Runs the statements of the classes on the local database named by Banco. The server comes
  /// from the environment variable DBA_CONEXAO (a connection string without a database). Errors
  /// are never thrown: Erros is emptied when a statement starts and holds the database's message
  /// when it fails. The parameters added serve the next statement only.
  /// </summary>
  public class DbAcesso
  {
    ArrayList _Erros = new ArrayList();
    ArrayList Parametros = new ArrayList();

    public ArrayList Erros
    {
      get { return _Erros; }
    }

    public void addParam(string Nome, object Valor)
    {
      Parametros.Add(new MySqlParameter(Nome, Valor));
    }

    // The rows of a query in Tables[0]; an empty table when none matches or the query fails.
    public DataSet execSql(string Sql, string Banco)
    {
      DataSet Ds = new DataSet();
      Ds.Tables.Add(new DataTable());
      Executar(Sql, Banco, Comando => Ds.Tables[0].Load(Comando.ExecuteReader()));
      return Ds;
    }

    public void execQueryUpdate(string Sql, string Banco)
    {
      Executar(Sql, Banco, Comando => Comando.ExecuteNonQuery());
    }

    void Executar(string Sql, string Banco, Action<MySqlCommand> Acao)
    {
      _Erros.Clear();
      try
      {
        MySqlConnectionStringBuilder Conexao = new MySqlConnectionStringBuilder(
          Environment.GetEnvironmentVariable("DBA_CONEXAO") ?? "Server=localhost;User ID=root");
        if (Banco != null) Conexao.Database = Banco;
        using (MySqlConnection Cn = new MySqlConnection(Conexao.ConnectionString))
        using (MySqlCommand Comando = new MySqlCommand(Sql, Cn))
        {
          foreach (MySqlParameter Parametro in Parametros) Comando.Parameters.Add(Parametro);
          Cn.Open();
          Acao(Comando);
        }
      }
      catch (Exception Exc)
      {
        _Erros.Add(Exc.Message);
      }
      finally
      {
        Parametros.Clear();
      }
    }
  }
}
