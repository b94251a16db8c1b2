/*
 * Keeps rows of the ldp_ordem_compra and ldp_Requisicao tables in step with objects whose
 * properties mirror the columns, each object working through its own DbAcesso instance. Each class
 * offers Incluir, Modificar and Excluir, which run a private Validar first and then send a
 * parameterized statement, and Localizar, which selects by key and copies the first row into the
 * properties through CarregaAtributos. IncluiDados drives these from a DataRow with a fixed-width
 * text line in "Dados" and a code in "Operacao": "D" deletes, anything else updates when Localizar
 * finds the key and inserts otherwise. Every public operation returns a bool and leaves its
 * messages in the Erros list, exposed as Erro. Modificar depends on a successful Localizar earlier
 * on the same object.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
  /// <summary>
  /// Holds one purchase order row keyed by NumeroOrdem; the fields below back the public properties
  /// one to one, and the column names match the property names.
  /// </summary>
  public class OrdemCompra
  {
    //---------------------------------------------local
    string Sql = "";
    /// <summary>
    /// Shared by every call on this object; its Erros list is read after each query to decide
    /// success.
    /// </summary>
    DbAcesso dbAcess = new DbAcesso();
    /// <summary>
    /// Filled only by Localizar; Validar reads it to tell whether a record was loaded before
    /// Modificar.
    /// </summary>
    DataSet DsOrdemCompra = new DataSet();
    /// <summary>
    /// Exposed through Erro; each public operation clears it first, so it normally holds only the
    /// latest operation's messages.
    /// </summary>
    ArrayList Erros = new ArrayList();
    Funcoes Funcoes = new Funcoes();
    int _NumeroOrdem = 0;
    int _NumPedido = 0;
    string _ItCodigo = "";
    decimal _PrecoFornec = 0;
    decimal _QtSolic = 0;
    int _Situacao = 0;
    decimal _QtAcumRec = 0;
    int _Empresa = 0;
    string _CodEstabCtr = "";
    string _DepAlmoxar = "";
    int _CodCondPag = 0;
    string _ContaContabil = "";
    /// <summary>
    /// Has no initializer, so it stays DateTime.MinValue until it is set or loaded.
    /// </summary>
    DateTime _DataEmissao;
    string _DescItem = "";
    int _CodEmitente = 0;

    //----------------------------------------------incluir
    public bool Incluir(string Banco)
    {
      Erros.Clear();
      // Validar with "add" queries the key first, so a NumeroOrdem already in the table is refused
      // before any INSERT is sent.
      if (! Validar("add", Banco)) return false;

      // The column list and the placeholder list must stay in the same order, fifteen entries
      // each; a new column needs a matching placeholder and an addParam call.
      Sql = "INSERT INTO ldp_ordem_compra ";
      Sql += "(NumeroOrdem,";
      Sql += "NumPedido,";
      Sql += "ItCodigo,";
      Sql += "PrecoFornec,";
      Sql += "QtSolic,";
      Sql += "Situacao,";
      Sql += "QtAcumRec,";
      Sql += "Empresa,";
      Sql += "CodEstabCtr,";
      Sql += "DepAlmoxar,";
      Sql += "CodCondPag,";
      Sql += "ContaContabil,";
      Sql += "DataEmissao,";
      Sql += "DescItem,"; 
      Sql += "CodEmitente)";
      Sql += "      VALUES                  ";
      Sql += "(@NumeroOrdem,";
      Sql += "@NumPedido,";
      Sql += "@ItCodigo,";
      Sql += "@PrecoFornec,";
      Sql += "@QtSolic,";
      Sql += "@Situacao,";
      Sql += "@QtAcumRec,"; 
      Sql += "@Empresa,";
      Sql += "@CodEstabCtr,";
      Sql += "@DepAlmoxar,";
      Sql += "@CodCondPag,";
      Sql += "@ContaContabil,";
      Sql += "@DataEmissao,";
      Sql += "@DescItem,";
      Sql += "@CodEmitente) ";
      
      // Values are read from the properties at call time, so every property must be set before
      // calling.
      dbAcess.addParam("@NumeroOrdem", NumeroOrdem);
      dbAcess.addParam("@NumPedido", NumPedido);
      dbAcess.addParam("@ItCodigo", ItCodigo);
      dbAcess.addParam("@PrecoFornec", PrecoFornec);
      dbAcess.addParam("@QtSolic", QtSolic);
      dbAcess.addParam("@Situacao", Situacao);
      dbAcess.addParam("@QtAcumRec", QtAcumRec);
      dbAcess.addParam("@Empresa", Empresa);
      dbAcess.addParam("@CodEstabCtr", CodEstabCtr);
      dbAcess.addParam("@DepAlmoxar", DepAlmoxar);
      dbAcess.addParam("@CodCondPag", CodCondPag);
      dbAcess.addParam("@ContaContabil", ContaContabil);
      dbAcess.addParam("@DataEmissao", DataEmissao);
      dbAcess.addParam("@DescItem", DescItem);    
      dbAcess.addParam("@CodEmitente", CodEmitente);
      dbAcess.execQueryUpdate(Sql, Banco);

      // Only the first DbAcesso message is copied, prefixed with the method name.
      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("OrdemCompra.Incluir: " + dbAcess.Erros[0].ToString());
        return false;
      }
      else
        return true;
    }

    //-------------------------------------------modificar
    public bool Modificar(string Banco)
    {
      Erros.Clear();
      // Validar with "mod" refuses unless Localizar has loaded a row into DsOrdemCompra on this
      // object.
      if (! Validar("mod", Banco)) return false;

      Sql = " UPDATE ldp_ordem_compra SET";
      Sql += " NumPedido=@NumPedido,";
      Sql += "ItCodigo=@ItCodigo,";
      Sql += "PrecoFornec=@PrecoFornec,";
      Sql += "QtSolic=@QtSolic,";
      Sql += "Situacao=@Situacao,";
      Sql += "QtAcumRec=@QtAcumRec,";
      Sql += "Empresa=@Empresa,";
      Sql += "CodEstabCtr=@CodEstabCtr,";
      Sql += "DepAlmoxar=@DepAlmoxar,";
      Sql += "CodCondPag=@CodCondPag,";
      Sql += "ContaContabil=@ContaContabil,";
      Sql += "DataEmissao=@DataEmissao,";
      Sql += "DescItem=@DescItem,";
      // NumeroOrdem is not in the SET list; it only selects the row, so an existing order's key
      // cannot be changed here.
      Sql += "CodEmitente=@CodEmitente";
      Sql += " WHERE NumeroOrdem=@NumeroOrdem ";

      dbAcess.addParam("@NumeroOrdem", NumeroOrdem);
      dbAcess.addParam("@NumPedido", NumPedido);
      dbAcess.addParam("@ItCodigo", ItCodigo);
      dbAcess.addParam("@PrecoFornec", PrecoFornec);
      dbAcess.addParam("@QtSolic", QtSolic);
      dbAcess.addParam("@Situacao", Situacao);
      dbAcess.addParam("@QtAcumRec", QtAcumRec);
      dbAcess.addParam("@Empresa", Empresa);
      dbAcess.addParam("@CodEstabCtr", CodEstabCtr);
      dbAcess.addParam("@DepAlmoxar", DepAlmoxar);
      dbAcess.addParam("@CodCondPag", CodCondPag);
      dbAcess.addParam("@ContaContabil", ContaContabil);
      dbAcess.addParam("@DataEmissao", DataEmissao);
      dbAcess.addParam("@DescItem", DescItem);  
      dbAcess.addParam("@CodEmitente", CodEmitente);
      dbAcess.execQueryUpdate(Sql, Banco);

      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("OrdemCompra.Modificar: " + dbAcess.Erros[0].ToString());
        return false;
      }
      else
        return true;

    }
    //--------------------------------------------excluir
    public bool Excluir(string Banco)
    {
      Erros.Clear();
      // Validar has no check for "del", so this call only clears Erros and returns true; whether a
      // missing key is reported depends on execQueryUpdate.
      if (! Validar("del", Banco)) return false;

      Sql = " DELETE FROM ldp_ordem_compra ";
      Sql += " WHERE NumeroOrdem=@NumeroOrdem ";
      dbAcess.addParam("@NumeroOrdem", NumeroOrdem);
      dbAcess.execQueryUpdate(Sql, Banco);

      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("OrdemCompra.Excluir: " + dbAcess.Erros[0].ToString());
        return false;
      }
      else
        return true;

    }
    //--------------------------------------------validar
    bool Validar(string Status, string Banco)
    {
      Erros.Clear();

      //--------------------------------verificar se esta em modificar e existe o registro carregado
      if (Status == "mod" && (DsOrdemCompra.Tables.Count == 0))
      {
        Erros.Add("OrdemCompra.Validar: O Metodo Localizar deve ser executado antes do Modificar");
        return false;
      };
      if (Status == "mod" && (DsOrdemCompra.Tables[0].Rows.Count == 0))
      {
        Erros.Add("OrdemCompra.Validar: OrdemCompra nao encontrado");
        return false;
      }

      //------------------------------------------verificar se existe registro pra adicionar
      if (Status == "add")
      {
        DataSet Ds = new DataSet();

        // The int key is written straight into the SQL text, e.g. NumeroOrdem 123 gives WHERE
        // NumeroOrdem=123.
        Sql = "SELECT NumeroOrdem FROM ldp_ordem_compra ";
        Sql += " WHERE NumeroOrdem=" + NumeroOrdem + " ";
        Ds = dbAcess.execSql(Sql, Banco);

        if (dbAcess.Erros.Count > 0)
        {
          // Unlike the other methods, every DbAcesso message is copied here, with no prefix.
          Erros.AddRange(dbAcess.Erros);
          return false;
        }

        // Any row with the same key blocks the insert.
        if (Ds.Tables[0].Rows.Count > 0)
        {
          Erros.Add("OrdemCompra.Validar: OrdemCompra ja cadastrado");
          return false;
        }
      }

      return true;
    } // validar

    //--------------------------------------------localizar
    public bool Localizar(string Banco)
    {

      // Erros is cleared so a failed lookup reports only its own message; IncluiDados treats any
      // false result as not found.
      DsOrdemCompra.Clear();
      Erros.Clear();

      Sql = "SELECT * FROM ldp_ordem_compra ";
      Sql += " WHERE NumeroOrdem=" + NumeroOrdem + " ";
      // The returned DataSet replaces the field, and this is the object Validar inspects for
      // "mod".
      DsOrdemCompra = dbAcess.execSql(Sql, Banco);
      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("OrdemCompra.Localizar: " + dbAcess.Erros[0].ToString());
        return false;
      }
      // A query that matches no row passes the error check and fails here instead, which is how
      // Localizar returns false for an unknown number.
      if (!CarregaAtributos())
      {
        return false;
      }
      return true;
    }//localizar

    //-----------------------------------atribuir dados
    bool CarregaAtributos()
    {
      // An absent table and an empty table give the same message, so callers cannot tell them
      // apart.
      if (DsOrdemCompra.Tables.Count == 0)
      {
        Erros.Add("OrdemCompra.CarregaAtributos: Nenhum registro foi encontrado");
        return false;
      }

      if (DsOrdemCompra.Tables[0].Rows.Count == 0)
      {
        Erros.Add("OrdemCompra.CarregaAtributos: Nenhum registro foi encontrado");
        return false;
      }

      try
      {
        // Only row 0 is read. Each column goes through the Funcoes helper for its type, and any
        // exception, such as a column name missing from the result, becomes an Erros message
        // instead of propagating.
        NumeroOrdem = Funcoes.getInt(DsOrdemCompra.Tables[0].Rows[0]["NumeroOrdem"]); //numero
        NumPedido = Funcoes.getInt(DsOrdemCompra.Tables[0].Rows[0]["NumPedido"]); //numero
        ItCodigo = Funcoes.getString(DsOrdemCompra.Tables[0].Rows[0]["ItCodigo"]);
        PrecoFornec = Funcoes.getDec(DsOrdemCompra.Tables[0].Rows[0]["PrecoFornec"]); //decimal
        QtSolic = Funcoes.getDec(DsOrdemCompra.Tables[0].Rows[0]["QtSolic"]); //decimal
        QtAcumRec = Funcoes.getDec(DsOrdemCompra.Tables[0].Rows[0]["QtAcumRec"]); //decimal
        Situacao = Funcoes.getInt(DsOrdemCompra.Tables[0].Rows[0]["Situacao"]);
        Empresa = Funcoes.getInt(DsOrdemCompra.Tables[0].Rows[0]["Empresa"]);  //numero
        CodEstabCtr = Funcoes.getString(DsOrdemCompra.Tables[0].Rows[0]["CodEstabCtr"]);
        DepAlmoxar = Funcoes.getString(DsOrdemCompra.Tables[0].Rows[0]["DepAlmoxar"]);
        CodCondPag = Funcoes.getInt(DsOrdemCompra.Tables[0].Rows[0]["CodCondPag"]);  //numero
        ContaContabil = Funcoes.getString(DsOrdemCompra.Tables[0].Rows[0]["ContaContabil"]);
        DataEmissao = Funcoes.convData(DsOrdemCompra.Tables[0].Rows[0]["DataEmissao"]);
        DescItem = Funcoes.getString(DsOrdemCompra.Tables[0].Rows[0]["DescItem"]);
        CodEmitente = Funcoes.getInt(DsOrdemCompra.Tables[0].Rows[0]["CodEmitente"]);  //numero

      }
      catch (Exception Exc)
      {
        Erros.Add("OrdemCompra.CarregaAtributos: " + Exc.Message);
        return false;
      }

      return true;
    }


    //--------------------------------incluir dados pelos arquivos  ------------------------
    public bool IncluiDados(DataRow drDados, string Banco)
    {
      // Set when Localizar finds the key; after the fields are parsed it picks Modificar over
      // Incluir.
      bool Achou = false;

      // The order number is the first 9 characters. A shorter line is added to Erro.
      try
      {
        NumeroOrdem = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 9));
      }
      catch (Exception Exc)
      {
        // Erro is the same list as Erros, cleared here because nothing earlier in this call has
        // cleared it.
        Erro.Clear();
        Erro.Add("Ext-OrdemCompra.IncluiDados: " + Exc.Message.ToString());
        return false;
      }

      //----------------------------------------verificar se é pra excluir
      if (drDados["Operacao"].ToString() == "D")
      {
        // A delete needs only the key, so the rest of the line is not parsed.
        if (!Excluir(Banco))
        {
          return false;
        }
        return true;
      };

      //--------------------------------Verificar está é uma alteração
      if (Localizar(Banco)) { Achou = true; }

      //--------------------Setar os dados do objeto no caminho 
      try
      {
        // Fixed-width layout after the key: ItCodigo 9–24, NumPedido 25–33, PrecoFornec 34–46,
        // QtSolic 47–59, Situacao 60–61, QtAcumRec 62–74, Empresa 75–76, CodEstabCtr 77–79,
        // DepAlmoxar 80–82, CodCondPag 83–85, ContaContabil 86–102, DataEmissao 103–112, DescItem
        // 113–172 and CodEmitente 173–182, so a line needs at least 183 characters or Substring
        // throws.
        ItCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(9, 16)); // string
        NumPedido = Funcoes.getInt(drDados["Dados"].ToString().Substring(25, 9)); //numero inteiro
        PrecoFornec = Funcoes.getDec(drDados["Dados"].ToString().Substring(34, 13)); //numero decimal
        QtSolic = Funcoes.getDec(drDados["Dados"].ToString().Substring(47, 13)); //numero decimal
        Situacao = Funcoes.getInt(drDados["Dados"].ToString().Substring(60, 2)); //numero inteiro
        QtAcumRec = Funcoes.getDec(drDados["Dados"].ToString().Substring(62, 13)); //numero decimal
        Empresa = Funcoes.getInt(drDados["Dados"].ToString().Substring(75, 2)); //numero inteiro
        CodEstabCtr = Funcoes.getString(drDados["Dados"].ToString().Substring(77, 3)); // string
        DepAlmoxar = Funcoes.getString(drDados["Dados"].ToString().Substring(80, 3)); // string
        CodCondPag = Funcoes.getInt(drDados["Dados"].ToString().Substring(83, 3)); //numero inteiro
        ContaContabil = Funcoes.getString(drDados["Dados"].ToString().Substring(86, 17)); // string
        DataEmissao = Funcoes.convData(drDados["Dados"].ToString().Substring(103, 10)); // string
        DescItem = Funcoes.getString(drDados["Dados"].ToString().Substring(113, 60)); // string
        CodEmitente = Funcoes.getInt(drDados["Dados"].ToString().Substring(173, 10)); //numero inteiro
      }
      catch (Exception Exc)
      {
        // Erro is not cleared here, so when Localizar has just failed, its not-found message stays
        // ahead of this one.
        Erro.Add("Ext-OrdemCompra.IncluiDados: " + Exc.Message.ToString());
        return false;
      }

      //--------------------------------------incluir ou modificar registro  
      if (!Achou)
      {
        // Reached whenever Localizar returned false, for any reason; Incluir's own duplicate check
        // still runs.
        if (!Incluir(Banco))
        {
          return false;
        }
      }
      else
      {
        // Localizar succeeded, so DsOrdemCompra holds the row and Validar's "mod" check passes.
        if (!Modificar(Banco))
        {
          return false;
        }
      }
      return true;
    }


    //--------------------------------------------get e set
    public int CodEmitente
    {
      get { return _CodEmitente; }
      set { _CodEmitente = value; }
    }
    public int NumeroOrdem
    {
      get { return _NumeroOrdem; }
      set { _NumeroOrdem = value; }
    }
    public int NumPedido
    {
      get { return _NumPedido; }
      set { _NumPedido = value; }
    }
    public int Situacao
    {
      get { return _Situacao; }
      set { _Situacao = value; }
    }
    public int Empresa
    {
      get { return _Empresa; }
      set { _Empresa = value; }
    }
    public int CodCondPag
    {
      get { return _CodCondPag; }
      set { _CodCondPag = value; }
    }
    public string ItCodigo
    {
      get { return _ItCodigo; }
      set { _ItCodigo = value; }
    }
    public string CodEstabCtr
    {
      get { return _CodEstabCtr; }
      set { _CodEstabCtr = value; }
    }
    public string DepAlmoxar
    {
      get { return _DepAlmoxar; }
      set { _DepAlmoxar = value; }
    }
    public string ContaContabil
    {
      get { return _ContaContabil; }
      set { _ContaContabil = value; }
    }
    public string DescItem
    {
      get { return _DescItem; }
      set { _DescItem = value; }
    }
    public decimal PrecoFornec
    {
      get { return _PrecoFornec; }
      set { _PrecoFornec = value; }
    }
    public decimal QtSolic
    {
      get { return _QtSolic; }
      set { _QtSolic = value; }
    }
    public decimal QtAcumRec
    {
      get { return _QtAcumRec; }
      set { _QtAcumRec = value; }
    }
    public DateTime DataEmissao
    {
      get { return _DataEmissao; }
      set { _DataEmissao = value; }
    }
    /// <summary>
    /// Returns the live list that the methods write to; assigning a new list replaces it for all
    /// later calls.
    /// </summary>
    public ArrayList Erro
    {
      get { return Erros; }
      set { Erros = value; }
    }

  }

  /// <summary>
  /// Same pattern as OrdemCompra for the ldp_Requisicao table, with NrRequisicao as the key and
  /// Narrativa as the only other column.
  /// </summary>
  public class Requisicao
  {
    //---------------------------------------------local
    string Sql = "";
    DbAcesso dbAcess = new DbAcesso();
    DataSet DsRequisicao = new DataSet();
    ArrayList Erros = new ArrayList();
    Funcoes Funcoes = new Funcoes();
    int _NrRequisicao = 0;
    string _Narrativa = "";


    //----------------------------------------------incluir
    public bool Incluir(string Banco)
    {
      Erros.Clear();
      // As in OrdemCompra, Validar refuses a number that is already present.
      if (! Validar("add", Banco)) return false;

      Sql = "INSERT INTO ldp_Requisicao ";
      Sql += "(NrRequisicao,";
      Sql += "Narrativa)";
      Sql += "      VALUES                ";
      Sql += "(@NrRequisicao,";
      Sql += "@Narrativa) ";
      dbAcess.addParam("@NrRequisicao", NrRequisicao);
      dbAcess.addParam("@Narrativa", Narrativa);
      dbAcess.execQueryUpdate(Sql, Banco);

      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("Requisicao.Incluir: " + dbAcess.Erros[0].ToString());
        return false;
      }
      else
        return true;
    }

    //-------------------------------------------modificar
    public bool Modificar(string Banco)
    {
      Erros.Clear();
      if (! Validar("mod", Banco)) return false;

      // Only Narrativa is updated; the key selects the row.
      Sql = "UPDATE ldp_Requisicao SET";
      Sql += " Narrativa=@Narrativa ";
      Sql += " WHERE NrRequisicao=@NrRequisicao ";
      dbAcess.addParam("@NrRequisicao", NrRequisicao);
      dbAcess.addParam("@Narrativa", Narrativa);
      dbAcess.execQueryUpdate(Sql, Banco);

      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("Requisicao.Modificar: " + dbAcess.Erros[0].ToString());
        return false;
      }
      else
        return true;

    }
    //--------------------------------------------excluir
    public bool Excluir(string Banco)
    {
      Erros.Clear();
      // Validar has no check for "del", so this goes straight on to the DELETE.
      if (! Validar("del", Banco)) return false;

      Sql = " DELETE FROM ldp_Requisicao ";
      Sql += " WHERE NrRequisicao=@NrRequisicao ";
      dbAcess.addParam("@NrRequisicao", NrRequisicao);
      dbAcess.addParam("@Narrativa", Narrativa);
      dbAcess.execQueryUpdate(Sql, Banco);

      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("Requisicao.Excluir: " + dbAcess.Erros[0].ToString());
        return false;
      }
      else
        return true;

    }
    //--------------------------------------------validar
    bool Validar(string Status, string Banco)
    {
      Erros.Clear();

      //--------------------------------verificar se esta em modificar e existe o registro carregado
      if (Status == "mod" && (DsRequisicao.Tables.Count == 0))
      {
        Erros.Add("Requisicao.Validar: O Metodo Localizar deve ser executado antes do Modificar");
        return false;
      };
      if (Status == "mod" && (DsRequisicao.Tables[0].Rows.Count == 0))
      {
        Erros.Add("Requisicao.Validar: Requisicao nao encontrado");
        return false;
      }

      //------------------------------------------verificar se existe registro pra adicionar
      if (Status == "add")
      {
        DataSet Ds = new DataSet();

        Sql = "SELECT NrRequisicao FROM ldp_Requisicao ";
        // Written as a bare number, e.g. 42 gives WHERE NrRequisicao=42, while Localizar below
        // wraps the same value in quotes.
        Sql += " WHERE NrRequisicao=" + NrRequisicao.ToString() + " ";
        Ds = dbAcess.execSql(Sql, Banco);

        if (dbAcess.Erros.Count > 0)
        {
          Erros.AddRange(dbAcess.Erros);
          return false;
        }

        if (Ds.Tables[0].Rows.Count > 0)
        {
          Erros.Add("Requisicao.Validar: Requisicao ja cadastrado");
          return false;
        }
      }

      return true;
    } // validar

    //--------------------------------------------localizar
    public bool Localizar(string Banco)
    {

      DsRequisicao.Clear();
      Erros.Clear();

      Sql = "SELECT * FROM ldp_Requisicao ";
      // The value is quoted here, e.g. 42 gives WHERE NrRequisicao='42', so the match relies on
      // the database comparing the column with a text literal.
      Sql += " WHERE NrRequisicao='" + NrRequisicao + "' ";
      DsRequisicao = dbAcess.execSql(Sql, Banco);
      if (dbAcess.Erros.Count > 0)
      {
        Erros.Add("Requisicao.Localizar: " + dbAcess.Erros[0].ToString());
        return false;
      }
      // As in OrdemCompra, an empty result is reported as not found by CarregaAtributos.
      if (!CarregaAtributos())
      {
        return false;
      }
      return true;
    }//localizar

    //-----------------------------------atribuir dados
    bool CarregaAtributos()
    {
      if (DsRequisicao.Tables.Count == 0)
      {
        Erros.Add("Requisicao.CarregaAtributos: Nenhum registro foi encontrado");
        return false;
      }

      if (DsRequisicao.Tables[0].Rows.Count == 0)
      {
        Erros.Add("Requisicao.CarregaAtributos: Nenhum registro foi encontrado");
        return false;
      }

      try
      {
        // The number read back from the row overwrites the one used in the query.
        NrRequisicao = Funcoes.getInt(DsRequisicao.Tables[0].Rows[0]["NrRequisicao"]);
        Narrativa = Funcoes.getString(DsRequisicao.Tables[0].Rows[0]["Narrativa"]);

      }
      catch (Exception Exc)
      {
        Erros.Add("Requisicao.CarregaAtributos: " + Exc.Message);
        return false;
      }

      return true;
    }


    //--------------------------------incluir dados pelos arquivos  ------------------------
    public bool IncluiDados(DataRow drDados, string Banco)
    {
      bool Achou = false;

      // A requisition number is the first 10 characters, one more than an order number. A short
      // line fails through Erro, as in OrdemCompra.
      try
      {
        NrRequisicao = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 10));
      }
      catch (Exception Exc)
      {
        Erro.Clear();
        Erro.Add("Ext-Requisicao.IncluiDados: " + Exc.Message.ToString());
        return false;
      }

      //----------------------------------------verificar se é pra excluir
      if (drDados["Operacao"].ToString() == "D")
      {
        if (!Excluir(Banco))
        {
          return false;
        }
        return true;
      };

      //--------------------------------Verificar está é uma alteração
      if (Localizar(Banco)) { Achou = true; }

      //--------------------Setar os dados do objeto no caminho 
      try
      {
        // Narrativa takes characters 10 to 1999, so the line must be at least 2000 characters long
        // or Substring throws.
        Narrativa = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(10, 1990)); // string
      }
      catch (Exception Exc)
      {
        // Erro is not cleared here, so a message from a failed Localizar just before stays in the
        // list.
        Erro.Add("Ext-Requisicao.IncluiDados: " + Exc.Message.ToString());
        return false;
      }

      //--------------------------------------incluir ou modificar registro  
      if (!Achou)
      {
        // Reached whenever Localizar returned false; Incluir's duplicate check still runs.
        if (!Incluir(Banco))
        {
          return false;
        }
      }
      else
      {
        if (!Modificar(Banco))
        {
          return false;
        }
      }
      return true;
    }


    //--------------------------------------------get e set
    public int NrRequisicao
    {
      get { return _NrRequisicao; }
      set { _NrRequisicao = value; }
    }
    public string Narrativa
    {
      get { return _Narrativa; }
      set { _Narrativa = value; }
    }
    /// <summary>
    /// The same list as Erros, not a copy.
    /// </summary>
    public ArrayList Erro
    {
      get { return Erros; }
      set { Erros = value; }
    }
  }

}
