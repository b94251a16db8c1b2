using System.Collections;

namespace dba
{
  /// <summary>
  /// Writes the ERP's own tables (schema pub of its database). Here its database is the stand-in
  /// in stubs/ems2espe.sql, on the server that DBA_CONEXAO names: the statements qualify their
  /// tables with pub. Erro is emptied when a statement starts and holds the message when it fails.
  /// </summary>
  public class DbAcessoProgress
  {
    DbAcesso dbAcess = new DbAcesso();

    // Database, the two flags and Banco name the ERP connection that the caller wants; the
    // statements qualify their own tables.
    public DbAcessoProgress(string Database, bool Flag1, bool Flag2, string Banco)
    {
    }

    public ArrayList Erro
    {
      get { return dbAcess.Erros; }
    }

    public void Update(string Sql, string Database, string Banco)
    {
      dbAcess.execQueryUpdate(Sql, null);
    }
  }
}
