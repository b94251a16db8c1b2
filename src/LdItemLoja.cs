/*
 * Keeps one ld-item-loja record in step across two tables. Each write goes first to
 * pub.[ld-item-loja] through a new dba.DbAcessoProgress, with the SQL built as text. It then goes
 * to ldp_ld_item_loja through the shared dba.DbAcesso, with named parameters. Callers set
 * ItCodigo, CodSitTrib and DescCupom, call Incluir, Modificar or Excluir, and read Erro when false
 * comes back. Modificar only proceeds once Localizar or Pesquisa has filled the cached DataSet
 * with a row, because Validar checks that cache. Localizar reads ldp_ld_item_loja by ItCodigo and
 * copies the first row back into the properties.
 */
using System;
using System.Collections;
using System.Data;

namespace Tabelas
{
        /// <summary>
        /// Holds the key, ItCodigo, and the two data columns of one record, plus the error list and
        /// cached query result that its methods share between calls.
        /// </summary>
        public class LdItemLoja
	{

                /// <summary>
                /// Scratch text for the statement being built; every method overwrites it before
                /// use, so after a call it holds the last statement that method built.
                /// </summary>
                string Sql              = "";

                /// <summary>
                /// One DbAcesso serves every method of an instance; its parameters are added with
                /// addParam just before each execQueryUpdate call.
                /// </summary>
                dba.DbAcesso dbAcess            = new dba.DbAcesso();
                /// <summary>
                /// Result of the last Localizar or Pesquisa; Validar reads it for "mod", and
                /// CarregaAtributos copies its first row into the properties.
                /// </summary>
                DataSet DsLdItemLoja            = new DataSet();
                /// <summary>
                /// Messages from the last operation. Incluir, Modificar, Excluir, Localizar and
                /// Pesquisa all clear it first, so it only describes the most recent call.
                /// </summary>
                ArrayList Erros                 = new ArrayList();
                Util.Funcoes Funcoes            = new Util.Funcoes();

                /// <summary>
                /// Strings start as null and the code as zero until the caller or CarregaAtributos
                /// sets them.
                /// </summary>
                private string _ItCodigo                        = null;
                private string _DescCupom                       = null;
                private int _CodSitTrib                         = 0;

                /// <summary>
                /// The key: every WHERE clause and the duplicate check in Validar use this value.
                /// </summary>
                public string ItCodigo
                {
                                set
                                {
                                                _ItCodigo=value;
                                }
                                get
                                {
                                                return _ItCodigo;
                                }
                }

                public string DescCupom
                {
                                set
                                {
                                                _DescCupom=value;
                                }
                                get
                                {
                                                return _DescCupom;
                                }
                }

                public int CodSitTrib
                {
                                set
                                {
                                                _CodSitTrib=value;
                                }
                                get
                                {
                                                return _CodSitTrib;
                                }
                }

                /// <summary>
                /// Hands out the list itself. After a failed pub write it is the DbAcessoProgress
                /// object's own Erro list, because the methods assign that list to Erros.
                /// </summary>
                public ArrayList Erro
                {
                                set
                                {
                                                Erros=value;
                                }
                                get
                                {
                                                return Erros;
                                }
                }

                /// <summary>
                /// Adds the record to both tables and returns true only when both inserts report no
                /// errors. Validar("add") first rejects an ItCodigo already in ldp_ld_item_loja. If
                /// the pub insert reports errors, the ldp insert is not attempted.
                /// </summary>
                public bool Incluir(string Banco)
                {
                                Erros.Clear();

                                dba.DbAcessoProgress dbAcesso = null;

                                if(!Validar("add", Banco))
                                                return false;

                                // Built only after validation passes, so a rejected record never
                                // constructs this object.
                                dbAcesso = new dba.DbAcessoProgress("ems2espe", false, true, Banco);

                                // Values are spliced into the text. ItCodigo O'X becomes 'O''X'
                                // through Aspas, and CodSitTrib 40 appears as the bare number 40.
                                // A null string becomes '' because concatenating null in C# yields
                                // an empty string.
                                Sql = @"INSERT INTO pub.[ld-item-loja] ([It-Codigo],[Cod-Sit-Trib],[Desc-Cupom]) " +
                                " VALUES ('" + Aspas(ItCodigo) + "'," + CodSitTrib + ",'" + Aspas(DescCupom) + "' )";
                                dbAcesso.Update(Sql, "ems2espe", Banco);
                                if (dbAcesso.Erro.Count > 0)
                                {
                                                // Erros now refers to the connection's list, so Erro
                                                // returns it and the next Erros.Clear empties that
                                                // same list.
                                                Erros = dbAcesso.Erro;
                                                return false;
                                }

                                // The three addParam calls below must run before execQueryUpdate
                                // so that every placeholder has a value.
                                Sql = "INSERT INTO ldp_ld_item_loja (ItCodigo,CodSitTrib,DescCupom)" +
                                            "      VALUES                  (@ItCodigo,@CodSitTrib,@DescCupom) ";

                                dbAcess.addParam("@ItCodigo",ItCodigo);
                                dbAcess.addParam("@CodSitTrib",CodSitTrib);
                                dbAcess.addParam("@DescCupom",DescCupom);

                                dbAcess.execQueryUpdate(Sql, Banco);
                                if (dbAcess.Erros.Count > 0)
                                {
                                                // Only the first DbAcesso message is kept, prefixed
                                                // with the class and method name.
                                                Erros.Add("LdItemLoja.Incluir: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                return true;
                }

                /// <summary>
                /// Updates CodSitTrib and DescCupom of the row whose ItCodigo matches, first in pub
                /// and then in ldp. ItCodigo is only the key here; setting a different value before
                /// calling targets a different row.
                /// </summary>
                public bool Modificar(string Banco)
                {
                                Erros.Clear();

                                dba.DbAcessoProgress dbAcesso = null;

                                // Fails unless the cache holds at least one row, so an earlier
                                // lookup in this instance must have found a record.
                                if(!Validar("mod", Banco))
                                                return false;

                                dbAcesso = new dba.DbAcessoProgress("ems2espe", false, true, Banco);

                                // Example: CodSitTrib 60, DescCupom A'B and ItCodigo 10 give SET
                                // [Cod-Sit-Trib]=60, [Desc-Cupom]='A''B' WHERE [It-Codigo]='10'.
                                Sql = @"UPDATE pub.[ld-item-loja] SET " +
                                " [Cod-Sit-Trib]=" + CodSitTrib + ", [Desc-Cupom]='" + Aspas(DescCupom) + "' " +
                                " WHERE [It-Codigo]='" + Aspas(ItCodigo) + "' ";
                                dbAcesso.Update(Sql, "ems2espe", Banco);
                                if (dbAcesso.Erro.Count > 0)
                                {
                                                Erros = dbAcesso.Erro;
                                                return false;
                                }

                                Sql = @"UPDATE ldp_ld_item_loja SET CodSitTrib=@CodSitTrib,DescCupom=@DescCupom " +
                                            " WHERE ItCodigo=@ItCodigo ";

                                // @ItCodigo fills the WHERE clause; the other two fill the SET
                                // list.
                                dbAcess.addParam("@ItCodigo",ItCodigo);
                                dbAcess.addParam("@CodSitTrib",CodSitTrib);
                                dbAcess.addParam("@DescCupom",DescCupom);

                                dbAcess.execQueryUpdate(Sql, Banco);
                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdItemLoja.Modificar: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                return true;
                }

                /// <summary>
                /// Deletes by ItCodigo from both tables, pub first. Validar("del") checks nothing,
                /// so no Localizar is needed, and any code reaches both DELETE statements.
                /// </summary>
                public bool Excluir(string Banco)
                {
                                Erros.Clear();
                
                                dba.DbAcessoProgress dbAcesso = null;

                                if(!Validar("del", Banco))
                                                return false;

                                dbAcesso = new dba.DbAcessoProgress("ems2espe", false, true, Banco);

                                Sql = "DELETE FROM pub.[ld-item-loja] " +
                                " WHERE [It-Codigo]='" + Aspas(ItCodigo) + "' ";
                                dbAcesso.Update(Sql, "ems2espe", Banco);
                                if (dbAcesso.Erro.Count > 0)
                                {
                                                Erros = dbAcesso.Erro;
                                                return false;
                                }

                                Sql = " DELETE FROM ldp_ld_item_loja " +
                                            " WHERE ItCodigo=@ItCodigo ";

                                // Only the key is needed for the delete.
                                dbAcess.addParam("@ItCodigo",ItCodigo);

                                dbAcess.execQueryUpdate(Sql, Banco);
                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdItemLoja.Excluir: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                return true;
                }

                /// <summary>
                /// Checks preconditions per operation. "mod" needs a cached row, "add" needs
                /// ItCodigo absent from ldp_ld_item_loja, and any other Status, such as "del",
                /// passes. Pesquisa also replaces the cache, so a Pesquisa that returns rows lets
                /// Modificar pass without Localizar.
                /// </summary>
                private bool Validar(string Status, string Banco)
                {
                                Erros.Clear();

                                if(Status == "mod"){

                                                if (DsLdItemLoja.Tables.Count == 0)
                                                {
                                                                Erros.Add("LdItemLoja.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                                                                return false;
                                                }

                                                // A cached table with no rows means the last lookup
                                                // matched nothing.
                                                if(DsLdItemLoja.Tables[0].Rows.Count == 0)
                                                {
                                                                Erros.Add("LdItemLoja.Validar: LdItemLoja nao encontrado");
                                                                return false;
                                                }

                                }

                                if(Status == "add"){
                                                DataSet ds = new DataSet();

                                                // Only ldp_ld_item_loja is searched for an existing
                                                // code.
                                                Sql = "SELECT ItCodigo FROM ldp_ld_item_loja " +
                                                            " WHERE ItCodigo='" + Aspas(ItCodigo) + "' ";
                                                ds = dbAcess.execSql(Sql, Banco);
                                                if (dbAcess.Erros.Count > 0)
                                                {
                                                                // Every DbAcesso message is copied here; elsewhere
                                                                // only the first is kept.
                                                                Erros.AddRange(dbAcess.Erros);
                                                                return false;
                                                }

                                                // Any existing row with this ItCodigo blocks the
                                                // insert.
                                                if(ds.Tables[0].Rows.Count > 0)
                                                {
                                                                Erros.Add("LdItemLoja.Validar: LdItemLoja ja cadastrado");
                                                                return false;
                                                }
                                }

                                return true;
                }


                /// <summary>
                /// Loads the record for the current ItCodigo into the properties and caches the
                /// result for Validar. Returns false on a query error or when no row matches. In
                /// the no-match case the cache is still replaced, so a following Modificar fails in
                /// Validar.
                /// </summary>
                public bool Localizar(string Banco)
                {
                                // Resetting first means a lookup that throws does not leave an
                                // earlier row cached.
                                DsLdItemLoja = new DataSet();

                                Erros.Clear();

                                Sql = @"SELECT * FROM ldp_ld_item_loja " +
                                            " WHERE ItCodigo='" + Aspas(ItCodigo) + "' ";

                                DsLdItemLoja = dbAcess.execSql(Sql, Banco);

                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdItemLoja.Localizar: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                // Overwrites ItCodigo, CodSitTrib and DescCupom with the stored
                                // values, discarding any the caller set before the lookup.
                                if (CarregaAtributos() == false)
                                                return false;

                                return true;
                }


                /// <summary>
                /// Returns every row when item is null or empty, otherwise only rows whose ItCodigo
                /// equals item. Returns null on a query error, with the message in Erro. The
                /// properties stay as they were, but the cached DataSet is replaced, which affects
                /// a later Modificar.
                /// </summary>
                public DataSet Pesquisa(string item, string Banco)
                {
                				DsLdItemLoja = new DataSet();

                                Erros.Clear();

                                Sql = @"SELECT * FROM ldp_ld_item_loja ";
                                // Example: item A'1 adds WHERE ItCodigo='A''1'.
                                if (item != "" && item != null){ Sql = Sql + " WHERE ItCodigo='" + Aspas(item) + "' ";}

                                DsLdItemLoja = dbAcess.execSql(Sql, Banco);

                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdItemLoja.Localizar: " + dbAcess.Erros[0].ToString());
                                                return null;
                                }

                                return DsLdItemLoja;
                }

                /// <summary>
                /// Copies the first cached row into the properties and ignores any further rows. A
                /// missing table and an empty table add the same message. An exception while
                /// reading a column, such as an unknown column name, is caught and its message
                /// recorded.
                /// </summary>
                private bool CarregaAtributos()
                {
                                if (DsLdItemLoja.Tables.Count == 0){
                                                Erros.Add("LdItemLoja.CarregaAtributos: Nenhum registro foi encontrado");
                                                return false;                
                                }

                                if (DsLdItemLoja.Tables[0].Rows.Count == 0){
                                                Erros.Add("LdItemLoja.CarregaAtributos: Nenhum registro foi encontrado");
                                                return false;                
                                }

                                try
                                                {
                                                
                                                // The setters run in this order, so if a later read
                                                // throws, the earlier properties have already been
                                                // overwritten.
                                                ItCodigo = Funcoes.getString(DsLdItemLoja.Tables[0].Rows[0]["ItCodigo"]);
                                                CodSitTrib = Funcoes.getInt(DsLdItemLoja.Tables[0].Rows[0]["CodSitTrib"]);
                                                DescCupom = Funcoes.getString(DsLdItemLoja.Tables[0].Rows[0]["DescCupom"]);
                                                
                                }
                                catch (Exception e)
                                {
                                                Erros.Add("LdItemLoja.CarregaAtributos: " + e.Message );
                                                return false;
                                }
                                return true;
                }

                /// <summary>
                /// Doubles each single quote so the value can sit inside a quoted SQL literal,
                /// turning O'Brien into O''Brien. Null comes back as null.
                /// </summary>
                private static string Aspas(string valor)
                {
                                if (valor == null)
                                                return null;

                                return valor.Replace("'", "''");
                }
        }
}
