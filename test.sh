#!/bin/bash
# Starts ./run.sh, calls the web services as a SOAP 1.1 client would, then stops it.
cd "$(dirname "$0")"
LOG=$(mktemp)
./run.sh > "$LOG" 2>&1 &
RUN=$!
trap 'kill $RUN' EXIT
NS=http://www.talleto.example/EnterpriseDev
PASSED=0 FAILED=0
UNKNOWN='soap:Fault.*Unknown user or user not logged in\.'

# soap PAGE NAMESPACE METHOD BODY [HEADER]
soap() {
    curl -s -H 'Content-Type: text/xml; charset=utf-8' -H "SOAPAction: \"$2/$3\"" "http://127.0.0.1:8080/$1" --data "<?xml version=\"1.0\"?>
<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header>$5</soap:Header>
<soap:Body><$3 xmlns=\"$2\">$4</$3></soap:Body></soap:Envelope>"
}
auth() { soap AuthenticateService.asmx $NS "$@"; }
orders() { soap OrderService.asmx $NS "$@"; }
coordinator() { soap TalleTo/EnterpriseDev/EnterpriseCoordinator/Coordinator.asmx http://www.talleto.cn/EnterpriseDev "$@"; }
header() { echo "<TokenHeader xmlns=\"$NS\"><InnerToken>$1</InnerToken></TokenHeader>"; }
result() { sed -n 's/.*Result>\(.*\)<\/[A-Za-z]*Result>.*/\1/p'; }
signin() { auth Authenticate '<name>admin</name><password>northwind</password>' | result; }

# check NAME REGEX TEXT: TEXT must match REGEX
check() {
    if grep -Eq "$2" <<< "$3"; then PASSED=$((PASSED + 1)); else FAILED=$((FAILED + 1)); echo "FAIL: $1"; echo "$3" | head -5; fi
}

for i in $(seq 180); do curl -sf -o /dev/null "http://127.0.0.1:8080/AuthenticateService.asmx" && break; sleep 1; done

# AuthenticateService
TOKEN=$(signin)
check "sign-in gives a token" '^[0-9a-f-]{36}$' "$TOKEN"
check "wrong password faults" 'soap:Fault.*User not authenticated\.' "$(auth Authenticate '<name>admin</name><password>wrong</password>')"
check "valid token is accepted" 'ValidateLoginTokenResponse' "$(auth ValidateLoginToken '' "$(header $TOKEN)")"
check "unknown token faults" "$UNKNOWN" "$(auth ValidateLoginToken '' "$(header 00000000-0000-0000-0000-000000000001)")"
check "missing header faults" "$UNKNOWN" "$(auth ValidateLoginToken '')"
check "sign-out answers" 'LogoutResponse' "$(auth Logout '' "$(header $TOKEN)")"
check "token faults after sign-out" "$UNKNOWN" "$(auth ValidateLoginToken '' "$(header $TOKEN)")"

# Coordinator
A=$(coordinator Authenticate '<username>admin</username><password>northwind</password>' | result)
B=$(coordinator Authenticate '<username>admin</username><password>northwind</password>' | result)
check "coordinator gives a new token each call" '^[0-9a-f-]{36}$' "$([ "$A" != "$B" ] && echo $B)"
check "catalog holds View Order" '<Name>View Order</Name><MenuText>View Order</MenuText><ToolbarIconUrl />.*<AssemblyUrl>http://localhost/EnterpriseAssembly/TalleTo.EnterpriseDev.NorthwindControls.dll</AssemblyUrl><TypeName>TalleTo.EnterpriseDev.NorthwindControls.ViewOrderControl</TypeName>' "$(coordinator GetFunctionalityCatalog "<token>$A</token>")"
check "catalog needs a known token" "$UNKNOWN" "$(coordinator GetFunctionalityCatalog '<token>00000000-0000-0000-0000-000000000001</token>')"

# OrderService
TOKEN=$(signin)
ALL=$(orders GetAllOrders '' "$(header $TOKEN)" | result)
check "all orders are listed" '^\[\{"OrderID":10248,"CustomerID":"VINET","EmployeeID":5,"OrderDate":"\\/Date\(836438400000\)\\/","ShipName":"Vins et alcools Chevalier","ShipCity":"Reims","ShipCountry":"France","Freight":32.38\},\{"OrderID":10249,.*\{"OrderID":10250,[^{]*\}\]$' "$ALL"
check "orders need a known token" "$UNKNOWN" "$(orders GetAllOrders '' "$(header 00000000-0000-0000-0000-000000000001)")"
check "an order's detail lines only" '^\[\{"OrderID":10248,"ProductID":11,"UnitPrice":14,"Quantity":12,"Discount":0\},\{"OrderID":10248,[^{]*\},\{"OrderID":10248,[^{]*\}\]$' "$(orders GetOrderDetail '<orderID>10248</orderID>' "$(header $TOKEN)" | result)"
check "an order without lines gives []" '^\[\]$' "$(orders GetOrderDetail '<orderID>1</orderID>' "$(header $TOKEN)" | result)"
check "order service signs out" 'LogoutResponse' "$(orders Logout '' "$(header $TOKEN)")"
check "orders fault after sign-out" "$UNKNOWN" "$(orders GetAllOrders '' "$(header $TOKEN)")"

[ $FAILED = 0 ] || tail -20 "$LOG"
echo "$PASSED passed, $FAILED failed"
[ $FAILED = 0 ]
